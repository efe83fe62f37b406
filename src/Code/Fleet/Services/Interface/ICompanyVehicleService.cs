using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ICompanyVehicleService : IService
    {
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
        Task<PaginatedResult<T>> GetBookingInvoiceHistory<T>(BaseModel baseModel, string VehicleId, int PageNumber, int PageSize);
        Task<PaginatedResult<T>> GetBookingRefuelInvoiceHistory<T>(BaseModel baseModel, string VehicleId);
    }
}
