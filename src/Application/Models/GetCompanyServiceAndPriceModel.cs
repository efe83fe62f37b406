namespace Application.Models
{
    public class GetCompanyServiceAndPriceModel
    {
        public string ServiceName { get; set; }
        public decimal? Price { get; set; }
        public GarageLiquidModel GarageLiquid { get; set; }
    }
}
