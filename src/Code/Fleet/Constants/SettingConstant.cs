/*
 * Two setting-name texts, each valued exactly as its constant is named.
 */
namespace Fleet.Constants
{
    public static class SettingConstant
    {
        public const string DiscountEnabled = "DiscountEnabled";
        public const string DisplayFSLPriceToManager = "DisplayFSLPriceToManager";
    }
}
