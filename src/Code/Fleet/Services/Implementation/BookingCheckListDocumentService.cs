/*
 * Lists a booking's checklist documents as paginated results through IServices, either for the
 * whole booking or for one checklist within it. Both calls share one route and differ only in
 * their parameter object.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class BookingCheckListDocumentService : IBookingCheckListDocumentService
    {
        private const string Route = ApiConstants.BookingCheckListDocument.Base;
        private readonly IServices _apiServices;

        public BookingCheckListDocumentService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetByBookingId<T>(BaseModel baseModel, int bookingId)
            => _apiServices.GetPaginatedResult<T>(Route, baseModel.PageName, baseModel.ActionName, new { BookingId = bookingId });
        /// <summary>
        /// Adds CheckListId beside BookingId in the parameter object, so the same route is narrowed
        /// further without a separate endpoint.
        /// </summary>
        public Task<PaginatedResult<T>> GetByCheckListId<T>(BaseModel baseModel, int bookingId, int checkListId)
            => _apiServices.GetPaginatedResult<T>(Route, baseModel.PageName, baseModel.ActionName, new { BookingId = bookingId, CheckListId = checkListId });
    }
}
