/*
 * Data holder for the company id and pricing model that the tab loads.
 */
namespace Fleet.Pages.Account
{
    public class VehicleListTabView
    {
        public int? CompanyId { get; set; }

        public string PricingModel = string.Empty;
    }
}
