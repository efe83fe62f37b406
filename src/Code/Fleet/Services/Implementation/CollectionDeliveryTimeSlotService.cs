/*
 * Fetches collection and delivery time slots through IServices from sub-paths of one base route:
 * pickup dates, pickup times for a chosen date, drop-off options for a pickup, and slots filtered
 * by type.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class CollectionDeliveryTimeSlotService : ICollectionDeliveryTimeSlotService
    {
        private readonly IServices _apiServices;

        public CollectionDeliveryTimeSlotService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        private const string Route = ApiConstants.CollectionDeliveryTimeSlot.Base;

        /// <summary>
        /// The request model itself is the parameter object, sent with null page and action names.
        /// </summary>
        public Task<PaginatedResult<T>> GetDropOffDateTimeByPickUpDateTime<T>(DropOffDateRequestModel dropOffDateRequestModel)
            => _apiServices.GetPaginatedResult<T>($"{Route}/dropoff", null, null, dropOffDateRequestModel);
        public Task<PaginatedResult<T>> GetPickupDates<T>(BaseModel baseModel) => _apiServices.GetPaginatedResult<T>($"{Route}/pickupdate", baseModel.PageName, baseModel.ActionName);
        /// <summary>
        /// Despite being a lookup, this is a Post carrying the PickupTimeSlotFromPickupDate model
        /// as its body, so its result comes back as IResult rather than a paginated list.
        /// </summary>
        public Task<IResult<T>> GetPickupTime<T>(PickupTimeSlotFromPickupDate pickupTimeSlotFromPickupDate) => _apiServices.Post<T>($"{Route}/pickuptime", pickupTimeSlotFromPickupDate);
        /// <summary>
        /// slotType is sent in the parameter object under the name SlotType on the base route.
        /// </summary>
        public Task<PaginatedResult<T>> GetByTimeSlotType<T>(BaseModel baseModel, string slotType)
            => _apiServices.GetPaginatedResult<T>(Route, baseModel.PageName, baseModel.ActionName, new { SlotType = slotType });
    }
}
