/*
 * Names the three tabs a car policy page can show.
 */
namespace Fleet.Pages.Account.CarPolicy
{
    public enum ViewActiveTab
    {
        CompanyService,
        DefineCarPolicy,
        ConfigureDesignationService
    }
}
