/*
 * Handles replacement mobility calls over the injected IServices: listing by booking id, plus
 * reading, creating, updating and deleting on ApiConstants.ReplacementMobility.Base. Invoices are
 * posted to a separate invoice route.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class ReplacementMobilityService : IReplacementMobilityService
    {
        private readonly IServices _apiServices;

        public ReplacementMobilityService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        private const string Route = ApiConstants.ReplacementMobility.Base;

        public Task<PaginatedResult<T>> GetAll<T>(BaseModel baseModel, string BookingId)
            => _apiServices.GetPaginatedResult<T>(Route, baseModel.PageName, baseModel.ActionName, new { BookingId });
        public Task<IResult<T>> GetById<T>(BaseModel baseModel, string Id) => _apiServices.GetResult<T>(Route, baseModel.PageName, baseModel.ActionName, Id);
        public Task<IResult<T>> Post<T>(ReplacementMobilityModel replacementMobilityModel) => _apiServices.Post<T>(Route, replacementMobilityModel);
        /// <summary>
        /// The record key comes from the model's own Id, so it must be set before calling.
        /// </summary>
        public Task<IResult<T>> Put<T>(ReplacementMobilityModel replacementMobilityModel)
            => _apiServices.Put<T>(Route, replacementMobilityModel, replacementMobilityModel.Id.ToString());
        /// <summary>
        /// An explicit Id wins over the model's. For example, a model with Id 5 and Id argument "7"
        /// deletes "7", while omitting the argument deletes "5". With no argument, the model must
        /// not be null.
        /// </summary>
        public Task<IResult<T>> Delete<T>(ReplacementMobilityModel replacementMobilityModel, string Id = null)
            => _apiServices.Delete<T>(Route, Id ?? replacementMobilityModel.Id.ToString());
        public Task<IResult<T>> UploadInvoice<T>(UploadReplacementMobilityInvoiceModel uploadReplacementMobilityInvoiceModel)
            => _apiServices.Post<T>(ApiConstants.ReplacementMobility.Invoice, uploadReplacementMobilityInvoiceModel);
    }
}
