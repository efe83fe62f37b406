/*
 * Company and client management: company read, create and update, and company and client logo
 * uploads plus a client logo delete. It also has client lists, both paged and for dropdowns,
 * client invoices with a delete and a report, and client delete and update.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ICompanyService : IService
    {
        Task<IResult<T>> GetById<T>(BaseModel baseModel, int companyId);
        Task<IResult<T>> Post<T>(CreateCompanyCommandRequestModel createCompanyCommandRequest);
        /// <summary>
        /// Both logo uploads take an AzureBlobStorageModel, the same type as
        /// ICommonService.PostToUploadFile.
        /// </summary>
        Task<IResult<T>> UploadCompanyLogo<T>(AzureBlobStorageModel model);
        Task<IResult<T>> UploadClientLogo<T>(AzureBlobStorageModel model);
        Task<IResult<T>> DeleteClientLogo<T>(BaseModel baseModel);
        Task<PaginatedResult<T>> GetClientsByCompany<T>(GetClientsByCompanyQueryRequestModel getClientsByCompanyQueryRequest);
        Task<IResult<T>> Delete<T>(GetAllCompanyClientsResponseModel DeleteCompanyClient, int id);
        Task<PaginatedResult<T>> GetClientsForDropDown<T>(BaseModel baseModel, int CompanyId);
        Task<PaginatedResult<T>> GetClientsByCompanyForDropDown<T>(BaseModel baseModel, int CompanyId);
        Task<PaginatedResult<T>> GetCompanyClientInvoice<T>(GetAllCompanyClientInvoicesQueryRequestModel requestModel);
        Task<IResult<T>> DeleteCompanyInvoice<T>(BaseModel baseModel);
        /// <summary>
        /// Put takes a FleetCompanyModel, while PutCompanyClients reuses the create request model;
        /// both take the id as a separate argument.
        /// </summary>
        Task<IResult<T>> Put<T>(FleetCompanyModel CompanyInformation, int Id);
        Task<IResult<T>> PutCompanyClients<T>(CreateCompanyCommandRequestModel CreateCompanyCommandRequestModel, int Id);
        Task<IResult<T>> GetInvoiceDetailsReport<T>(InvoiceInsightQueryRequestModel invoiceInsightQueryRequest);
    }
}
