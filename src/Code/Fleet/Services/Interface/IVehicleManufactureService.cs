/*
 * Declares one paginated list of all vehicle manufacturers.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IVehicleManufactureService : IService
    {
        Task<PaginatedResult<T>> GetAllManufacture<T>(BaseModel baseModel);
    }
}
