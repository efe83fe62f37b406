/*
 * Lists vehicle models for one manufacturer from ApiConstants.VehicleModel.Base through the
 * injected IServices.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class VehicleModelService : IVehicleModelService
    {
        private readonly IServices _apiServices;

        public VehicleModelService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// The ManufactureId parameter is sent under the filter name VehicleManufactureId, so that
        /// property name, not the parameter's, is what IServices receives.
        /// </summary>
        public Task<PaginatedResult<T>> ByManufactureId<T>(BaseModel baseModel, string ManufactureId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.VehicleModel.Base, baseModel.PageName, baseModel.ActionName, new { VehicleManufactureId = ManufactureId });
    }
}
