using Application.Models;

namespace Fleet.Helper
{
    public static class StaticData
    {
        public static void LoadCountries(List<MetaDataModel> countries)
            => countries.AddRange(new[] { "Germany", "Austria" }.Select(name => new MetaDataModel { MetadataValue = name, DisplayValue = name }));

        public static void LoadStates(List<MetaDataModel> states)
            => states.AddRange(new[] { "Bayern", "Berlin", "Hamburg", "Hessen", "Nordrhein-Westfalen", "Wien" }.Select(name => new MetaDataModel { MetadataValue = name, DisplayValue = name }));
    }
}
