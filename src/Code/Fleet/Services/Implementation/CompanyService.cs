/*
 * Calls the company information API through IServices for company and client records, logo
 * uploads, invoices and an invoice details report. Most members delegate directly, but
 * GetInvoiceDetailsReport first builds its own query string from a request model and then calls
 * GetResult.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.WebUtilities;
using Newtonsoft.Json.Linq;

namespace Fleet.Services.Implementation
{
    public class CompanyService : ICompanyService
    {
        private readonly IServices _apiServices;

        public CompanyService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        private const string Route = ApiConstants.CompanyInformation.Base;

        public Task<IResult<T>> GetById<T>(BaseModel baseModel, int companyId) => _apiServices.GetResult<T>(Route, baseModel.PageName, baseModel.ActionName, companyId);
        public Task<IResult<T>> Post<T>(CreateCompanyCommandRequestModel createCompanyCommandRequest) => _apiServices.Post<T>(Route, createCompanyCommandRequest);
        public Task<IResult<T>> UploadCompanyLogo<T>(AzureBlobStorageModel model) => _apiServices.Post<T>(ApiConstants.CompanyInformation.UploadLogo, model);
        public Task<IResult<T>> UploadClientLogo<T>(AzureBlobStorageModel model) => _apiServices.Post<T>(ApiConstants.CompanyInformation.UploadClientLogo, model);
        /// <summary>
        /// Client logo removal uses the ClientLogo route with baseModel.Id as text, while uploads
        /// post the blob model to separate upload routes.
        /// </summary>
        public Task<IResult<T>> DeleteClientLogo<T>(BaseModel baseModel) => _apiServices.Delete<T>(ApiConstants.CompanyInformation.ClientLogo, baseModel.Id.ToString());
        public Task<PaginatedResult<T>> GetClientsByCompany<T>(GetClientsByCompanyQueryRequestModel getClientsByCompanyQueryRequest)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyInformation.Clients, null, null, getClientsByCompanyQueryRequest);
        public Task<IResult<T>> Delete<T>(GetAllCompanyClientsResponseModel DeleteCompanyClient, int id) => _apiServices.Delete<T>(Route, id.ToString());
        /// <summary>
        /// Both dropdown reads send CompanyId as ParentCompanyId on the Clients route, so they
        /// issue the same request.
        /// </summary>
        public Task<PaginatedResult<T>> GetClientsForDropDown<T>(BaseModel baseModel, int CompanyId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyInformation.Clients, baseModel.PageName, baseModel.ActionName, new { ParentCompanyId = CompanyId });
        public Task<PaginatedResult<T>> GetClientsByCompanyForDropDown<T>(BaseModel baseModel, int CompanyId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyInformation.Clients, baseModel.PageName, baseModel.ActionName, new { ParentCompanyId = CompanyId });
        /// <summary>
        /// Copies five fields into the parameter object, so only CompanyId, Year, Month and the
        /// paging values are handed over rather than the whole request model.
        /// </summary>
        public Task<PaginatedResult<T>> GetCompanyClientInvoice<T>(GetAllCompanyClientInvoicesQueryRequestModel requestModel)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyInformation.Invoices, requestModel.PageName, requestModel.ActionName,
                new { requestModel.CompanyId, requestModel.Year, requestModel.Month, requestModel.PageNumber, requestModel.PageSize });
        public Task<IResult<T>> DeleteCompanyInvoice<T>(BaseModel baseModel) => _apiServices.Delete<T>(ApiConstants.CompanyInformation.Invoices, baseModel.Id.ToString());
        /// <summary>
        /// Put and PutCompanyClients target the same base route with Id as text and differ only in
        /// the body model.
        /// </summary>
        public Task<IResult<T>> Put<T>(FleetCompanyModel CompanyInformation, int Id) => _apiServices.Put<T>(Route, CompanyInformation, Id.ToString());
        public Task<IResult<T>> PutCompanyClients<T>(CreateCompanyCommandRequestModel CreateCompanyCommandRequestModel, int Id)
            => _apiServices.Put<T>(Route, CreateCompanyCommandRequestModel, Id.ToString());
        public Task<IResult<T>> GetInvoiceDetailsReport<T>(InvoiceInsightQueryRequestModel invoiceInsightQueryRequest)
        {
            // Serialises the request to a JObject and keeps each property that is neither JSON
            // null nor named Id (nameof ties that name to BaseModel.Id), so Id never reaches the
            // query even when set. A JSON date is read back as a DateTime and written in the
            // round-trip o format, and any other value uses its token's ToString. For example,
            // properties A holding 5 and B holding null give a single entry, A mapped to 5.
            var query = JObject.FromObject(invoiceInsightQueryRequest).Properties()
                .Where(property => property.Value.Type != JTokenType.Null && property.Name != nameof(BaseModel.Id))
                .ToDictionary(property => property.Name, property => property.Value.Type == JTokenType.Date ? property.Value.Value<DateTime>().ToString("o") : property.Value.ToString());
            // QueryHelpers.AddQueryString URL-encodes each pair and appends them to the
            // InvoiceDetails route with ? or & as needed, so the example above yields
            // {InvoiceDetails}?A=5. An empty dictionary leaves the route unchanged.
            return _apiServices.GetResult<T>(QueryHelpers.AddQueryString(ApiConstants.CompanyInformation.InvoiceDetails, query), invoiceInsightQueryRequest.PageName, invoiceInsightQueryRequest.ActionName);
        }
    }
}
