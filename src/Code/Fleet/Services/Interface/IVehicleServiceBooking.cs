/*
 * Declares the calls behind booking a vehicle service: booking status, postcode lookup, garage
 * details for a postcode and date, and concierge availability and drop-off dates.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IVehicleServiceBooking : IService
    {

        Task<PaginatedResult<T>> GetBookingStatusById<T>(BaseModel baseModel, string BookingId);

        /// <summary>
        /// Takes page and action names as loose strings rather than a BaseModel.
        /// </summary>
        Task<IResult<T>> GetByPostcode<T>(string PageName, string ActionName, string PostCode, string AppName);

        Task<PaginatedResult<T>> GetGarageDetails<T>(BaseModel baseModel, string PostCode, string AppointmentDate, string WerkStarsId, string BookingId);

        Task<IResult<T>> GetDriverAvailableConceirgeService<T>(ConceirgeServiceAvailableRequestModel conceirgeServiceAvailableRequest);

        /// <summary>
        /// The only member returning IResult of a List&lt;T&gt;, so here T is the element type.
        /// </summary>
        Task<IResult<List<T>>> GetDropOffDateForConcerigeService<T>(ConceirgeServiceDropOffRequestModel conceirgeServiceDropOffRequest);
    }
}
