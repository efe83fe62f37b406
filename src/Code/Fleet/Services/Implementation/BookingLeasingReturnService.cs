/*
 * Wraps the leasing-return calls for a booking. Three reads go to the Booking route, each with a
 * trailing argument naming which detail to fetch, and two actions post a LeasingRequestModel to
 * sub-paths of the Base route. The class keeps no state beyond the injected IServices client, and
 * every call returns that client's Task unchanged.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    /// <summary>
    /// A leasing return's details are kept on its booking; approving it posts the booking's id.
    /// </summary>
    public class BookingLeasingReturnService : IBookingLeasingReturnService
    {
        private const string Booking = ApiConstants.BookingLeasingReturn.Booking;
        private readonly IServices _apiServices;

        public BookingLeasingReturnService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// Para1 is passed as the identifier and "leasingReturn" as the extra argument; the
        /// checklist and costing reads below differ only in that argument.
        /// </summary>
        public Task<IResult<T>> GetEmployeeLeasingDetail<T>(BaseModel baseModel, string Para1)
            => _apiServices.GetResult<T>(Booking, baseModel.PageName, baseModel.ActionName, Para1, "leasingReturn");
        /// <summary>
        /// Unlike its neighbours, this takes the identifier from baseModel.Id rather than from a
        /// separate string parameter.
        /// </summary>
        public Task<IResult<T>> GetBookingLeasingReturnCheckList<T>(BaseModel baseModel)
            => _apiServices.GetResult<T>(Booking, baseModel.PageName, baseModel.ActionName, baseModel.Id, "leasingCheckList");
        public Task<IResult<T>> GetBookingLeasingCostingDetail<T>(BaseModel baseModel, string Para1)
            => _apiServices.GetResult<T>(Booking, baseModel.PageName, baseModel.ActionName, Para1, "leasingCosting");
        /// <summary>
        /// Smart repair and return to leasor post the same model type to their own sub-paths of
        /// Base.
        /// </summary>
        public Task<IResult<T>> ConfirmForSmartRepair<T>(LeasingRequestModel leasingRequestModel)
            => _apiServices.Post<T>($"{ApiConstants.BookingLeasingReturn.Base}/smartrepair", leasingRequestModel);
        public Task<IResult<T>> ReturnToLeasor<T>(LeasingRequestModel leasingRequestModel)
            => _apiServices.Post<T>($"{ApiConstants.BookingLeasingReturn.Base}/returntoleasor", leasingRequestModel);
    }
}
