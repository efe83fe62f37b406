/*
 * Lists imported user-vehicle records and uploads new ones, both on
 * ApiConstants.ImportUserVehicle.Base through the injected IServices.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class ImportUserVehicleService : IImportUserVehicleService
    {
        private readonly IServices _apiServices;

        public ImportUserVehicleService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// Both integer ids are sent together in one anonymous filter whose property names are
        /// CompanyId and ClientId.
        /// </summary>
        public Task<PaginatedResult<T>> GetByClientIdOrCompanyId<T>(BaseModel baseModel, int CompanyId, int ClientId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.ImportUserVehicle.Base, baseModel.PageName, baseModel.ActionName, new { CompanyId, ClientId });
        public Task<IResult<T>> Post<T>(UploadVehicleDocumentModel uploadVehicleDocumentModel)
            => _apiServices.Post<T>(ApiConstants.ImportUserVehicle.Base, uploadVehicleDocumentModel);
    }
}
