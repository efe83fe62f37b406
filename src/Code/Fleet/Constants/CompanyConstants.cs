/*
 * One key text, set through nameof so it equals its own name.
 */
namespace Fleet.Constants;

public static class CompanyConstants
{
    public const string SetPreApprovedPricesBy = nameof(SetPreApprovedPricesBy);
}
