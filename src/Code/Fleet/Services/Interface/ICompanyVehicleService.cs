/*
 * Declares the vehicle calls of the fleet pages: upcoming service, contract expiry and inspection
 * lists, unassigned vehicles, vehicles per employee or manager, export, and assigning or removing
 * vehicles for a manager. It also covers reading, creating and updating one vehicle, deleting a
 * wheel size, and booking invoice history. Single items and actions come back as IResult<T>, and
 * lists as PaginatedResult<T>.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ICompanyVehicleService : IService
    {
        Task<PaginatedResult<T>> GetUpcomingServiceReminder<T>(UpcomingServiceReminderQueryModel upcomingServiceReminderQuery);
        Task<PaginatedResult<T>> UpcomingServiceReminderForDynamic<T>(GetUpcomingServiceReminderForDynamicQueryRequestModel upcomingServiceReminderForDynamicQuery);
        /// <summary>
        /// The contract expiry lists take the user id apart from their query model, while the
        /// service reminder lists above do not.
        /// </summary>
        Task<PaginatedResult<T>> GetUpcomingContractExpiryVehicle<T>(VehicleContractExpiryQueryModel vehicleContractExpiryQuery, string AspNetUserId);
        Task<PaginatedResult<T>> ContractExpiryForDynamic<T>(GetVehicleContractExpiryForDynamicQueryRequestModel vehicleContractExpiryForDynamicQuery, string AspNetUserId);
        Task<PaginatedResult<T>> GetUpcomingInspection<T>(GetUpcomingInspectionModel upcomingInspectionQuery);
        /// <summary>
        /// GetUnassigned takes the company id as a string together with a user id, while
        /// GetUnassignedVehicle takes it as an int.
        /// </summary>
        Task<PaginatedResult<T>> GetUnassigned<T>(BaseModel baseModel, string CompanyId, string AspnetUserId);
        Task<PaginatedResult<T>> GetUnassignedVehicle<T>(BaseModel baseModel, int CompanyId);
        Task<PaginatedResult<T>> GetById<T>(SearchEmployeeVehicleQuery searchEmployeeVehicleQuery);
        Task<PaginatedResult<T>> GetClientCompanyVehiclesByManagerAspnetId<T>(GetClientCompanyVehiclesQueryRequestModel getClientCompanyVehiclesQueryRequest);
        Task<IResult<T>> ExportVehicle<T>(BaseModel baseModel, string AspNetUserId);
        Task<IResult<T>> UnassignedEmployee<T>(EmployeeModel employeeModel);
        Task<IResult<T>> AddToManagerVehicle<T>(AssignVehicleToManagerModel assignVehicleToManagerModel);
        Task<IResult<T>> RemoveFromManagerVehicle<T>(AssignVehicleToManagerModel assignVehicleToManagerModel);
        Task<IResult<T>> ById<T>(BaseModel baseModel, int VehicleId);
        Task<IResult<T>> Post<T>(VehicleModel vehicleModel);
        Task<IResult<T>> Put<T>(VehicleModel vehicleModel, int VehicleId);
        Task<IResult<T>> DeleteVehicleWheelSize<T>(BaseModel baseModel, string WheelSizeId);
        /// <summary>
        /// Only this history takes explicit page number and size; the refuel history below takes
        /// none.
        /// </summary>
        Task<PaginatedResult<T>> GetBookingInvoiceHistory<T>(BaseModel baseModel, string VehicleId, int PageNumber, int PageSize);
        Task<PaginatedResult<T>> GetBookingRefuelInvoiceHistory<T>(BaseModel baseModel, string VehicleId);

        Task<IResult<T>> GetByBookingId<T>(BaseModel baseModel, string BookingId);

        /// <summary>
        /// Pages through PaginatedBaseModel and takes a company id, unlike GetVehicleList, which
        /// takes a plain BaseModel.
        /// </summary>
        Task<PaginatedResult<T>> GetCompanyVehicleModelList<T>(PaginatedBaseModel paginatedBaseModel, string CarPlateNumber, string CompanyId, string AspNetUserId);

        Task<PaginatedResult<T>> GetVehicleList<T>(BaseModel baseModel, string CarPlateNumber, string AspNetUserId);
    }
}
