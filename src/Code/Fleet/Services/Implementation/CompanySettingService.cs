/*
 * Calls the platform API for a company's settings: general, approval and contract settings, the
 * services a company or a designation may book, fixed service prices, and a vehicle's bookable
 * services with prices. Each method only builds one call on _apiServices with a route from
 * ApiConstants.CompanySetting. Reads pass the caller's page and action names; writes send the
 * model as the body with an id taken from it as the key. Several methods share a route, so the
 * values they send decide what comes back.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class CompanySettingService : ICompanySettingService
    {
        private readonly IServices _apiServices;

        public CompanySettingService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<IResult<T>> CompanySettingById<T>(BaseModel baseModel, int CompanyId)
            => _apiServices.GetResult<T>(ApiConstants.CompanySetting.GetById, baseModel.PageName, baseModel.ActionName, CompanyId);
        /// <summary>
        /// The argument order differs from the reads: body, company id as the text key, then page
        /// and action names, where GetResult takes the names before the id.
        /// </summary>
        public Task<IResult<T>> PatchById<T>(PatchBaseModel patchBaseModel, int CompanyId)
            => _apiServices.Patch<T>(ApiConstants.CompanySetting.PatchById, patchBaseModel, CompanyId.ToString(), patchBaseModel.PageName, patchBaseModel.ActionName);
        /// <summary>
        /// The ApproveSetting route serves both reading here and saving below, where the key is the
        /// model's own CompanyId rather than a separate argument.
        /// </summary>
        public Task<IResult<T>> ApproveSettingById<T>(BaseModel baseModel, int CompanyId)
            => _apiServices.GetResult<T>(ApiConstants.CompanySetting.ApproveSetting, baseModel.PageName, baseModel.ActionName, CompanyId);
        public Task<IResult<T>> SaveApproveSettingById<T>(ApproveSettingsModel approveSettingsModel)
            => _apiServices.Put<T>(ApiConstants.CompanySetting.ApproveSetting, approveSettingsModel, approveSettingsModel.CompanyId.ToString());
        /// <summary>
        /// The same read-and-save pair as the approval settings, on the ContractSetting route.
        /// </summary>
        public Task<IResult<T>> ContractSettingById<T>(BaseModel baseModel, int CompanyId)
            => _apiServices.GetResult<T>(ApiConstants.CompanySetting.ContractSetting, baseModel.PageName, baseModel.ActionName, CompanyId);
        public Task<IResult<T>> SaveContractSettingById<T>(ContractSettingModel contractSettingModel)
            => _apiServices.Put<T>(ApiConstants.CompanySetting.ContractSetting, contractSettingModel, contractSettingModel.CompanyId.ToString());

        /// <summary>
        /// This and GetAllServicesByCompanyId hit the same Services route; the request model itself
        /// goes as the query values, so the fields it carries decide which list comes back.
        /// </summary>
        public Task<PaginatedResult<T>> GetAllGlobalServicesQuery<T>(GetAllGlobalServicesQueryRequestModel getAllGlobalServicesQueryRequest)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanySetting.Services, getAllGlobalServicesQueryRequest.PageName, getAllGlobalServicesQueryRequest.ActionName, getAllGlobalServicesQueryRequest);

        public Task<PaginatedResult<T>> GetAllServicesByCompanyId<T>(GetAllServicesByCompanyIdQueryRequestModel getAllServicesByCompanyIdQueryRequest)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanySetting.Services, getAllServicesByCompanyIdQueryRequest.PageName, getAllServicesByCompanyIdQueryRequest.ActionName, getAllServicesByCompanyIdQueryRequest);

        public Task<PaginatedResult<T>> GetAllServicesByDesignationId<T>(GetAllServicesByDesignationIdQueryRequestModel getAllServicesByDesignationIdQueryRequest)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanySetting.DesignationServices, getAllServicesByDesignationIdQueryRequest.PageName, getAllServicesByDesignationIdQueryRequest.ActionName, getAllServicesByDesignationIdQueryRequest);

        public Task<IResult<T>> SaveClientServices<T>(SaveClientServicesCommandRequestModel saveClientServicesCommandRequest)
            => _apiServices.Put<T>(ApiConstants.CompanySetting.SaveServices, saveClientServicesCommandRequest, saveClientServicesCommandRequest.CompanyId.ToString());

        /// <summary>
        /// Keyed by DesignationId, while SaveClientServices above is keyed by CompanyId.
        /// </summary>
        public Task<IResult<T>> SaveClientDesignationService<T>(SaveClientDesignationServiceCommandRequestModel saveClientDesignationServiceCommandRequest)
            => _apiServices.Put<T>(ApiConstants.CompanySetting.SaveDesignationServices, saveClientDesignationServiceCommandRequest, saveClientDesignationServiceCommandRequest.DesignationId.ToString());

        public Task<PaginatedResult<T>> GetListFixedServicesPrices<T>(FixedServicesPriceListRequest fixedServicesPriceListRequest)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanySetting.FixedServicesPrices, fixedServicesPriceListRequest.PageName, fixedServicesPriceListRequest.ActionName, fixedServicesPriceListRequest);

        /// <summary>
        /// The key joins both ids with a hyphen: CompanyId 12 and ServiceId 5 give "12-5".
        /// </summary>
        public Task<IResult<T>> SendFixedServicesPrice<T>(FixedServicesPriceRequest fixedServicesPriceRequest)
            => _apiServices.Put<T>(ApiConstants.CompanySetting.FixedServicesPrices, fixedServicesPriceRequest, $"{fixedServicesPriceRequest.CompanyId}-{fixedServicesPriceRequest.ServiceId}");

        /// <summary>
        /// Both this and GetCompanyServiceAndPrice ask the Service route. GetCompanyServiceAndPrice
        /// fixes CategoryId at 0 and takes WithOutConcierge as text, while this method sends the
        /// caller's category and a bool.
        /// </summary>
        public Task<PaginatedResult<T>> GetServiceListByCategoryId<T>(BaseModel baseModel, int Mileage, int CompanyVehicleId, bool WithOutConcierge, int CategoryId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanySetting.Service, baseModel.PageName, baseModel.ActionName, new { Mileage, CompanyVehicleId, WithOutConcierge, CategoryId });
        public Task<PaginatedResult<T>> GetCompanyServiceAndPrice<T>(BaseModel baseModel, int Mileage, int CompanyVehicleId, string WithOutConcierge)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanySetting.Service, baseModel.PageName, baseModel.ActionName, new { Mileage, CompanyVehicleId, WithOutConcierge, CategoryId = 0 });
    }
}
