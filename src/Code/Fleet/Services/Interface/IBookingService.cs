/*
 * Main booking contract for listing, reading, creating, updating, patching, cancelling and
 * deleting bookings. It also covers booked services, inspection tasks, diagnosis and ad hoc
 * services, media, collection and delivery, and approvals. Most members return IResult<T>. The
 * category list, booking media, service list, fleet manager grid and booked services return
 * PaginatedResult<T>. Several operations come in more than one shape.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IBookingService : IService
    {
        /// <summary>
        /// Unlike the other paged members, paging here is passed as explicit pageNo and pageSize
        /// arguments.
        /// </summary>
        Task<PaginatedResult<T>> GetCategoryList<T>(BaseModel baseModel, int pageNo, int pageSize);
        Task<PaginatedResult<T>> GetBookingMedia<T>(BaseModel baseModel, int BookingId, string PicType);
        Task<IResult<T>> DeleteBooking<T>(BaseModel baseModel, string Para1);
        /// <summary>
        /// Two cancel overloads: this one takes a full BookingModel, the next only a BaseModel.
        /// </summary>
        Task<IResult<T>> CancleBooking<T>(BookingModel GetBookingByIdResponse);
        Task<IResult<T>> CancleBooking<T>(BaseModel baseModel);
        /// <summary>
        /// BookingId is optional and defaults to null, as does BookingNumber in GetByBookingNumber
        /// below.
        /// </summary>
        Task<IResult<T>> GetByBookingId<T>(BaseModel baseModel, int? BookingId = null);
        Task<IResult<T>> GetByBookingNumber<T>(BaseModel baseModel, string BookingNumber = null);
        /// <summary>
        /// CreateBooking is overloaded on the model type. UpdateBooking accepts only the dynamic
        /// model, while UpdateBookingModel takes the plain model plus an id.
        /// </summary>
        Task<IResult<T>> CreateBooking<T>(DynamicCreateBookingModel createBookingModel);
        Task<IResult<T>> CreateBooking<T>(CreateBookingModel createBookingModel);
        Task<IResult<T>> UpdateBooking<T>(DynamicCreateBookingModel createBookingModel);
        Task<IResult<T>> UpdateBookingModel<T>(CreateBookingModel createBookingModel, int Id);
        Task<IResult<T>> PatchBooking<T>(BaseModel baseModel);
        Task<IResult<T>> BookingReviewGetById<T>(BaseModel baseModel);
        Task<IResult<T>> GetGarageByBookingId<T>(BaseModel basemodel);
        Task<IResult<T>> GetAllInspectionAdditionalTasks<T>(BaseModel basemodel);

        Task<IResult<T>> AddInspectionAdditionalTasks<T>(BaseModel basemodel);
        /// <summary>
        /// BookingId is a string here and defaults to null, unlike the int ids used elsewhere.
        /// </summary>
        Task<IResult<T>> GetBookingDetailsIncludingServiceHistoryflag<T>(BookingDetailsByHistory bookingDetailsByHistory, string BookingId = null);

        Task<PaginatedResult<T>> GetServiceList<T>(BookingServicesList bookingServicesList);

        Task<IResult<T>> GetSelectedBookingDocumentAndItem<T>(BaseModel basemodel,int BookingId);
        Task<IResult<T>> UpdateCALLALIODocumentAndItems<T>(VehicleDocumentAndItemsModel vehicleDocumentAndItemsRequestModel);
        Task<IResult<T>> AddDPInspectionAdditionalTaskOE<T>(BaseModel basemodel);
        /// <summary>
        /// Patch-shaped update keyed by BookingId; PatchBookedService below adds a bool and a
        /// CommonMethod string.
        /// </summary>
        Task<IResult<T>> GarageAppointmentDateTime<T>(PatchBaseModel patchBaseModel,int BookingId);
        Task<IResult<T>> GetOperationsPartsFluidsByBookingId<T>(BaseModel baseModel);
        Task<IResult<T>> GetCarDeliveryDetails<T>(BaseModel baseModel,int BookingId, string Param);
        Task<IResult<T>> GetBookingServiceSummary<T>(BaseModel baseModel, int BookingId, string Param);
        Task<IResult<T>> GetByVehicleId<T>(BaseModel baseModel,string VehicleId);
        Task<IResult<T>> PatchBookedService<T>(PatchBaseModel patchBaseModel, int BookingId,bool param,string CommonMethod);
        /// <summary>
        /// Collection completion and delivery completion both take a ForceCompleteModel.
        /// </summary>
        Task<IResult<T>> CompleteCollection<T>(ForceCompleteModel ForceComplete);
        Task<IResult<T>> CompleteDelivery<T>(ForceCompleteModel ForceComplete);
        Task<PaginatedResult<T>> GetByFleetManagerId<T>(GetBookingGridModel getBookingGridModel);
        Task<IResult<T>> SendBookingLink<T>(SendBookingLinkModel sendBookingLinkModel);
        Task<IResult<T>> GetById<T>(BaseModel baseModel,string AspNetUserId);
        Task<IResult<T>> ApproveByPackage<T>(ApproveFleetBookingModel ApproveFleetBooking);
        Task<PaginatedResult<T>> getBookedServices<T>(BaseModel baseModel,int BookingId,int MileageSelectedForBooking);
        Task<IResult<T>> UpdateBookedServices<T>(UpdateBookingServicesRequestModel updateBookingServices);
        /// <summary>
        /// Takes the same request model as UpdateBookedServices and differs from it only in name.
        /// </summary>
        Task<IResult<T>> UpdateBookingServiceWithoutRules<T>(UpdateBookingServicesRequestModel updateBookingServices);
        Task<IResult<T>> ApproveBookingAndOE<T>(ToDoBookingRequest updateBookingServices);
        Task<IResult<T>> GetDiagnosisServiceList<T>(BaseModel baseModel, int BookingId);
        Task<IResult<T>> UpdateDiagnosisService<T>(DiagnosticServiceTypeRequestModel diagnosisServicesRequest);
        Task<IResult<T>> GetAdhocService<T>(BaseModel baseModel, int BookingId);
        Task<IResult<T>> UpdateAdhocService<T>(BaseModel baseRequest);
        /// <summary>
        /// Like DeleteBooking, takes a BaseModel and a string Para1.
        /// </summary>
        Task<IResult<T>> DeleteBookingPics<T>(BaseModel baseModel, string Para1);

    }
}
