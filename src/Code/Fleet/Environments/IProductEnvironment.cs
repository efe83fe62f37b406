/*
 * Settable string configuration: base addresses for the API and other remote services, several
 * blob storage base URLs, a container name, a SignalR value and policy links. Every member is a
 * get/set string property. IImageHelper.UploadFileToBlobAsync takes an instance of this interface
 * as its last argument.
 */
using Application.Models;

namespace Fleet.Environments
{
    public interface IProductEnvironment
    {
        string RedirectToDranerix { get; set; }
        string AzureBlobStorageBaseUrl { get; set; }
        string AzureBlobStorageTalbetixBaseUrl { get; set; }
        string AzureBlobStoragePelriroBaseUrl { get; set; }
        string AzureBlobStorageBelroRixBaseUrl { get; set; }
        string AzureBlobStorageMELLETIABaseUrl { get; set; }
        string BaseAPIAddress { get; set; }
        string BaseAPIAddressSolbedexCMSApi { get; set; }
        string BaseAPIAddressSchwackeApi { get; set; }
        string SignalR { get; set; }
        string AzureBlobStorage { get; set; }
        string AzureBlobStorageContainerName { get; set; }
        string PrivayPolicyUrl { get; set; }
        string TermsAndConditionUrl { get; set; }
        string Concierge { get; set; }
    }


}
