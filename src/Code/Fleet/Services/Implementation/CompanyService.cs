using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class CompanyService : ICompanyService
    {
        private const string Route = ApiConstants.Company.Base;
        private readonly IServices _apiServices;

        public CompanyService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<IResult<T>> GetById<T>(BaseModel baseModel, int companyId) => _apiServices.GetResult<T>(Route, baseModel.PageName, baseModel.ActionName, companyId);
        public Task<IResult<T>> Post<T>(CreateCompanyCommandRequestModel createCompanyCommandRequest) => _apiServices.Post<T>(Route, createCompanyCommandRequest);
        public Task<IResult<T>> UploadCompanyLogo<T>(AzureBlobStorageModel model) => _apiServices.Post<T>(ApiConstants.AppConfiguration.FileUploadOnBlob, model);
        public Task<IResult<T>> UploadClientLogo<T>(AzureBlobStorageModel model) => _apiServices.Post<T>(ApiConstants.AppConfiguration.FileUploadOnBlob, model);
        public Task<IResult<T>> DeleteClientLogo<T>(BaseModel baseModel) => _apiServices.Post<T>($"{Route}/clientlogo/delete", baseModel);
        public Task<PaginatedResult<T>> GetClientsByCompany<T>(GetClientsByCompanyQueryRequestModel getClientsByCompanyQueryRequest)
            => _apiServices.GetPaginatedResult<T>(Route, null, null, getClientsByCompanyQueryRequest);
        public Task<IResult<T>> Delete<T>(GetAllCompanyClientsResponseModel DeleteCompanyClient, int id) => _apiServices.Delete<T>(Route, id.ToString());
        public Task<PaginatedResult<T>> GetClientsForDropDown<T>(BaseModel baseModel, int CompanyId)
            => _apiServices.GetPaginatedResult<T>(Route, baseModel.PageName, baseModel.ActionName, new { ParentCompanyId = CompanyId });
        public Task<PaginatedResult<T>> GetClientsByCompanyForDropDown<T>(BaseModel baseModel, int CompanyId)
            => _apiServices.GetPaginatedResult<T>(Route, baseModel.PageName, baseModel.ActionName, new { ParentCompanyId = CompanyId });
        public Task<PaginatedResult<T>> GetCompanyClientInvoice<T>(GetAllCompanyClientInvoicesQueryRequestModel requestModel)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.Company.Invoice, null, null, requestModel);
        public Task<IResult<T>> DeleteCompanyInvoice<T>(BaseModel baseModel) => _apiServices.Post<T>($"{ApiConstants.Company.Invoice}/delete", baseModel);
        public Task<IResult<T>> Put<T>(FleetCompanyModel CompanyInformation, int Id) => _apiServices.Put<T>(Route, CompanyInformation, Id.ToString());
        public Task<IResult<T>> PutCompanyClients<T>(CreateCompanyCommandRequestModel CreateCompanyCommandRequestModel, int Id)
            => _apiServices.Put<T>(Route, CreateCompanyCommandRequestModel, Id.ToString());
        public Task<IResult<T>> GetInvoiceDetailsReport<T>(InvoiceInsightQueryRequestModel invoiceInsightQueryRequest)
            => _apiServices.GetResult<T>($"{ApiConstants.Company.Invoice}/report", null, null);
    }
}
