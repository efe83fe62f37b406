/*
 * Reads shared booking link details by date and changes a link's status, both through the injected
 * IServices.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class SharedBookingLinkService : ISharedBookingLinkService
    {
        private readonly IServices _apiServices;

        public SharedBookingLinkService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetSharedBookingLinkDetail<T>(LinkSharedBaseModel linkSharedBaseModel)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.SharedBookingLink.ByDate, linkSharedBaseModel.PageName, linkSharedBaseModel.ActionName, linkSharedBaseModel);
        /// <summary>
        /// Sends a one-element JSON Patch array that replaces only /linkStatus with the model's
        /// LinkStatus. The target is keyed by BookingLinkSharedDetailId as a string, so no other
        /// field of the record is sent.
        /// </summary>
        public Task<IResult<T>> UpdateLinkStatus<T>(BookingLinkSharedDetailModel bookingLinkSharedDetailModel)
            => _apiServices.Patch<T>(ApiConstants.SharedBookingLink.Base, new[] { new { op = "replace", path = "/linkStatus", value = bookingLinkSharedDetailModel.LinkStatus } },
                bookingLinkSharedDetailModel.BookingLinkSharedDetailId.ToString());
    }
}
