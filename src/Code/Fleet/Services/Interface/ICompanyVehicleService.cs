using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ICompanyVehicleService : IService
    {
        Task<PaginatedResult<T>> GetUpcomingServiceReminder<T>(UpcomingServiceReminderQueryModel upcomingServiceReminderQuery);
        Task<PaginatedResult<T>> UpcomingServiceReminderForDynamic<T>(GetUpcomingServiceReminderForDynamicQueryRequestModel upcomingServiceReminderForDynamicQuery);
        Task<PaginatedResult<T>> GetUpcomingContractExpiryVehicle<T>(VehicleContractExpiryQueryModel vehicleContractExpiryQuery, string AspNetUserId);
        Task<PaginatedResult<T>> ContractExpiryForDynamic<T>(GetVehicleContractExpiryForDynamicQueryRequestModel vehicleContractExpiryForDynamicQuery, string AspNetUserId);
        Task<PaginatedResult<T>> GetUpcomingInspection<T>(GetUpcomingInspectionModel upcomingInspectionQuery);
        Task<PaginatedResult<T>> GetCompanyVehicleModelList<T>(PaginatedBaseModel paginatedBaseModel, string CarPlateNumber, string CompanyId, string AspNetUserId);
    }
}
