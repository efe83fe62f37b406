/*
 * Declares a paginated list of variants for a model id, and a read of model details by Natcode
 * through a request model.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IVehicleModelVariantService : IService
    {
        Task<PaginatedResult<T>> GetByModelId<T>(BaseModel baseModel, string ModelId);
        Task<IResult<T>> GetVehicleModelDetailByNatcode<T>(VehicleModelDetailByNatcodeRequestModel vehicleModelDetailByNatcodeRequest);
    }
}
