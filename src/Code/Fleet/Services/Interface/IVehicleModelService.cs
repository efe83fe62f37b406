/*
 * Declares one paginated list of vehicle models for a manufacturer id passed as a string.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IVehicleModelService : IService
    {
        Task<PaginatedResult<T>> ByManufactureId<T>(BaseModel baseModel, string ManufactureId);
    }
}
