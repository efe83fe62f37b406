/*
 * Declares a paginated read of a shared booking link's details and an update of the link's status
 * from a detail model.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ISharedBookingLinkService : IService
    {
        Task<PaginatedResult<T>> GetSharedBookingLinkDetail<T>(LinkSharedBaseModel linkSharedBaseModel);
        Task<IResult<T>> UpdateLinkStatus<T>(BookingLinkSharedDetailModel bookingLinkSharedDetailModel);
    }
}
