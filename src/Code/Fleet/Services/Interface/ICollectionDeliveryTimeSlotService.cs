/*
 * Slot queries for pickup dates, pickup times, drop-off dates by pickup date-time, and slots by
 * type string; only GetPickupTime is not paged.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ICollectionDeliveryTimeSlotService : IService
    {
        Task<PaginatedResult<T>> GetDropOffDateTimeByPickUpDateTime<T>(DropOffDateRequestModel dropOffDateRequestModel);
        Task<PaginatedResult<T>> GetPickupDates<T>(BaseModel baseModel);
        Task<IResult<T>> GetPickupTime<T>(PickupTimeSlotFromPickupDate pickupTimeSlotFromPickupDate);
        Task<PaginatedResult<T>> GetByTimeSlotType<T>(BaseModel baseModel,string slotType);
    }
}
