/*
 * Declares the calls for a company's settings. They read, patch and approve company, approval and
 * contract settings by company id. They list global, company and designation services page by
 * page, save client and designation service choices, and send or list fixed service prices. Each
 * method is generic in T, the shape the result is read into, and returns either one wrapped result
 * or a paginated one.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ICompanySettingService : IService
    {
        Task<IResult<T>> CompanySettingById<T>(BaseModel baseModel, int CompanyId);
        Task<IResult<T>> PatchById<T>(PatchBaseModel patchBaseModel, int CompanyId);
        Task<IResult<T>> ApproveSettingById<T>(BaseModel baseModel, int CompanyId);
        /// <summary>
        /// The save methods take only their model, with no separate company id argument.
        /// </summary>
        Task<IResult<T>> SaveApproveSettingById<T>(ApproveSettingsModel approveSettingsModel);
        Task<IResult<T>> ContractSettingById<T>(BaseModel baseModel, int CompanyId);
        Task<IResult<T>> SaveContractSettingById<T>(ContractSettingModel contractSettingModel);

        Task<PaginatedResult<T>> GetAllGlobalServicesQuery<T>(GetAllGlobalServicesQueryRequestModel getAllGlobalServicesQueryRequest);

        Task<PaginatedResult<T>> GetAllServicesByCompanyId<T>(GetAllServicesByCompanyIdQueryRequestModel getAllServicesByCompanyIdQueryRequest);

        Task<PaginatedResult<T>> GetAllServicesByDesignationId<T>(GetAllServicesByDesignationIdQueryRequestModel getAllServicesByDesignationIdQueryRequest);

        Task<IResult<T>> SaveClientServices<T>(SaveClientServicesCommandRequestModel saveClientServicesCommandRequest);

        Task<IResult<T>> SaveClientDesignationService<T>(SaveClientDesignationServiceCommandRequestModel saveClientDesignationServiceCommandRequest);

        Task<PaginatedResult<T>> GetListFixedServicesPrices<T>(FixedServicesPriceListRequest fixedServicesPriceListRequest);

        Task<IResult<T>> SendFixedServicesPrice<T>(FixedServicesPriceRequest fixedServicesPriceRequest);

        /// <summary>
        /// WithOutConcierge is a bool here but a string in GetCompanyServiceAndPrice, so callers
        /// pass it differently to the two.
        /// </summary>
        Task<PaginatedResult<T>> GetServiceListByCategoryId<T>(BaseModel baseModel, int Mileage, int CompanyVehicleId, bool WithOutConcierge, int CategoryId);

        Task<PaginatedResult<T>> GetCompanyServiceAndPrice<T>(BaseModel baseModel, int Mileage, int CompanyVehicleId, string WithOutConcierge);
    }
}
