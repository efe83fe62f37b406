/*
 * Declares the garage calls. They send a booking link to a garage, find garages by postcode,
 * appointment date, latitude and longitude (all passed as strings), fetch a garage by e-mail, and
 * list demo garages for a booking.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IGarageService : IService
    {
        Task<IResult<T>> SendBookingLinkToGarage<T>(SendBookingLinkGarageModel sendBookingLinkGarageModel);
        Task<PaginatedResult<T>> GetByPostCode<T>(BaseModel baseModel, string PostCode, string AppointmentDate, string Latitude, string Longitude);

        Task<IResult<T>> GetGarageDetailsByEmailId<T>(GetGarageDetailsByEmailIdModel getGarageDetailsByEmailIdModel);

        Task<PaginatedResult<T>> GetDemoGarageList<T>(BaseModel baseModel, string BookingId);
    }
}
