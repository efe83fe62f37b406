/*
 * Two leasing mode texts, each valued exactly as its constant is named.
 */
namespace Fleet.Constants.CommonProperty
{
    public static class LeasingCompanyMode
    {
        public const string FinancialLeasing = "FinancialLeasing";
        public const string FullServiceLeasing = "FullServiceLeasing";
    }
}
