using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class MetaDataService : IMetaDataService
    {
        private readonly IServices _apiServices;

        public MetaDataService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetByMetadataName<T>(MetaDataBaseModel baseModel)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.MetaData.Base, baseModel.PageName, baseModel.ActionName, new { KeyName = baseModel.MetaDataName });
    }
}
