/*
 * Reads vehicle model variants through the injected IServices: a paged list for one model, and one
 * model's details by natcode from a separate route.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class VehicleModelVariantService : IVehicleModelVariantService
    {
        private readonly IServices _apiServices;

        public VehicleModelVariantService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// ModelId is sent under the filter name VehicleModelId.
        /// </summary>
        public Task<PaginatedResult<T>> GetByModelId<T>(BaseModel baseModel, string ModelId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.VehicleModelVariant.Base, baseModel.PageName, baseModel.ActionName, new { VehicleModelId = ModelId });
        /// <summary>
        /// PageName and ActionName are passed as null, and only the request's Natcode is forwarded.
        /// </summary>
        public Task<IResult<T>> GetVehicleModelDetailByNatcode<T>(VehicleModelDetailByNatcodeRequestModel vehicleModelDetailByNatcodeRequest)
            => _apiServices.GetResult<T>(ApiConstants.VehicleModelVariant.ByNatcode, null, null, vehicleModelDetailByNatcodeRequest.Natcode);
    }
}
