using Application.Models;

namespace Fleet.Helper
{
    public static class StaticData
    {
        public static void LoadCountryCodes(List<MetaDataModel> countryCodes)
        {
            countryCodes.Add(new MetaDataModel { Id = 49, MetadataValue = "49", DisplayValue = "+49" });
            countryCodes.Add(new MetaDataModel { Id = 43, MetadataValue = "43", DisplayValue = "+43" });
        }
    }
}
