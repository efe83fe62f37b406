using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class CompanyVehicleService : ICompanyVehicleService
    {
        private readonly IServices _apiServices;

        public CompanyVehicleService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetUpcomingServiceReminder<T>(UpcomingServiceReminderQueryModel upcomingServiceReminderQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.UpcomingServiceReminder, upcomingServiceReminderQuery.PageName, upcomingServiceReminderQuery.ActionName, upcomingServiceReminderQuery);
        public Task<PaginatedResult<T>> UpcomingServiceReminderForDynamic<T>(GetUpcomingServiceReminderForDynamicQueryRequestModel upcomingServiceReminderForDynamicQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.UpcomingServiceReminder, upcomingServiceReminderForDynamicQuery.PageName, upcomingServiceReminderForDynamicQuery.ActionName, upcomingServiceReminderForDynamicQuery);
        public Task<PaginatedResult<T>> GetUpcomingContractExpiryVehicle<T>(VehicleContractExpiryQueryModel vehicleContractExpiryQuery, string AspNetUserId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.ContractExpiry, vehicleContractExpiryQuery.PageName, vehicleContractExpiryQuery.ActionName, vehicleContractExpiryQuery);
        public Task<PaginatedResult<T>> ContractExpiryForDynamic<T>(GetVehicleContractExpiryForDynamicQueryRequestModel vehicleContractExpiryForDynamicQuery, string AspNetUserId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.ContractExpiry, vehicleContractExpiryForDynamicQuery.PageName, vehicleContractExpiryForDynamicQuery.ActionName, vehicleContractExpiryForDynamicQuery);
        public Task<PaginatedResult<T>> GetUpcomingInspection<T>(GetUpcomingInspectionModel upcomingInspectionQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.UpcomingInspection, upcomingInspectionQuery.PageName, upcomingInspectionQuery.ActionName, upcomingInspectionQuery);
        public Task<PaginatedResult<T>> GetCompanyVehicleModelList<T>(PaginatedBaseModel paginatedBaseModel, string CarPlateNumber, string CompanyId, string AspNetUserId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.Search, paginatedBaseModel.PageName, paginatedBaseModel.ActionName, new { paginatedBaseModel.PageNumber, paginatedBaseModel.PageSize, CarPlateNumber, CompanyId, AspNetUserId });
    }
}
