/*
 * Lists vehicle manufacturers from ApiConstants.VehicleManufacture.Base through the injected
 * IServices as a paginated result. Only the BaseModel's PageName and ActionName are forwarded,
 * with no filter object, and T is the row type the caller expects.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class VehicleManufactureService : IVehicleManufactureService
    {
        private readonly IServices _apiServices;

        public VehicleManufactureService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetAllManufacture<T>(BaseModel baseModel)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.VehicleManufacture.Base, baseModel.PageName, baseModel.ActionName);
    }
}
