/*
 * Paged checklist document lists; GetByCheckListId adds a second int, the checklist id, to the
 * booking id that GetByBookingId takes.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IBookingCheckListDocumentService : IService
    {
        Task<PaginatedResult<T>> GetByBookingId<T>(BaseModel baseModel,int bookingId);
        Task<PaginatedResult<T>> GetByCheckListId<T>(BaseModel baseModel,int bookingId,int checkListId);
    }
}
