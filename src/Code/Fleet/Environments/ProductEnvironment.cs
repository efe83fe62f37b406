/*
 * Plain string properties implementing IProductEnvironment, each with a public setter, so any of
 * them can be replaced after construction; all start as null except Concierge.
 */
namespace Fleet.Environments
{
    /// <summary>
    /// The addresses the program uses, bound from the "ProductEnvironment" section of wwwroot/appsettings.json.
    /// </summary>
    public class ProductEnvironment : IProductEnvironment
    {
        public string RedirectToDranerix { get; set; }
        public string AzureBlobStorageBaseUrl { get; set; }
        public string AzureBlobStorageTalbetixBaseUrl { get; set; }
        public string AzureBlobStoragePelriroBaseUrl { get; set; }
        public string AzureBlobStorageBelroRixBaseUrl { get; set; }
        public string AzureBlobStorageMELLETIABaseUrl { get; set; }
        public string BaseAPIAddress { get; set; }
        public string BaseAPIAddressSolbedexCMSApi { get; set; }
        public string BaseAPIAddressSchwackeApi { get; set; }
        public string SignalR { get; set; }
        public string AzureBlobStorage { get; set; }
        public string AzureBlobStorageContainerName { get; set; }
        public string PrivayPolicyUrl { get; set; }
        public string TermsAndConditionUrl { get; set; }
        /// <summary>
        /// The only property with a default: if binding supplies no value, Concierge stays
        /// "Concierge" rather than null.
        /// </summary>
        public string Concierge { get; set; } = "Concierge";
    }
}
