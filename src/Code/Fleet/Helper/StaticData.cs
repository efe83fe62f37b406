/*
 * Constant texts, plus methods that append fixed option lists to a list the caller owns. The
 * methods add entries and never clear the list, so calling one twice duplicates its entries.
 */
using Application.Models;

namespace Fleet.Helper
{
    /// <summary>
    /// Fixed look-up lists the forms offer.
    /// </summary>
    public static class StaticData
    {
        public static class UserType
        {
            public const string EMPLOYEE = "EMPLOYEE";
            public const string MANAGER = "MANAGER";
        }

        public static class IDCardTypes
        {
            public const string DrivingLicense = "DrivingLicense";
            public const string IdentityCard = "IdentityCard";
            public const string Passport = "Passport";
        }

        /// <summary>
        /// Appends 16 licence class codes, each used as both the display and the stored value.
        /// </summary>
        public static void GetDriverLicenseClasses(List<MetaDataModel> list) => Fill(list, "AM", "A1", "A2", "A", "B", "BE", "C1", "C1E", "C", "CE", "D1", "D1E", "D", "DE", "L", "T");

        public static void LoadCountryCodes(List<MetaDataModel> list)
        {
            // Unlike Fill, the display keeps the leading plus while the stored value is digits
            // only, e.g. "+49" is stored as "49".
            list.Add(new MetaDataModel { DisplayValue = "+49", MetadataValue = "49" });
            list.Add(new MetaDataModel { DisplayValue = "+43", MetadataValue = "43" });
        }

        public static void LoadCountries(List<MetaDataModel> list) => Fill(list, "Germany", "Austria");

        /// <summary>
        /// Sixteen entries, spelled with umlauts, each with identical display and stored values.
        /// </summary>
        public static void LoadStates(List<MetaDataModel> list) => Fill(list, "Baden-Württemberg", "Bayern", "Berlin", "Brandenburg", "Bremen", "Hamburg", "Hessen",
            "Mecklenburg-Vorpommern", "Niedersachsen", "Nordrhein-Westfalen", "Rheinland-Pfalz", "Saarland", "Sachsen", "Sachsen-Anhalt", "Schleswig-Holstein", "Thüringen");

        private static void Fill(List<MetaDataModel> list, params string[] values)
            => list.AddRange(values.Select(value => new MetaDataModel { DisplayValue = value, MetadataValue = value }));
    }
}
