/*
 * Gathers the booking API calls the Fleet app makes, each a one-line delegation to the injected
 * IServices client that returns a Task of IResult or PaginatedResult of T. Reads use GetResult or
 * GetPaginatedResult with the caller's page and action names, and writes use Post, Put, Patch or
 * Delete with a model body. Every route is Route or Route plus a sub-path, except the dashboard
 * read. No state is kept besides the client, so the class itself imposes no call order.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;
using Newtonsoft.Json.Linq;

namespace Fleet.Services.Implementation
{
    public class BookingService : IBookingService
    {
        /// <summary>
        /// Base booking route; sub-paths such as /cancel or /media are appended by string
        /// interpolation, so changing this value moves every call here except the dashboard read.
        /// </summary>
        private const string Route = ApiConstants.Booking.Base;
        private readonly IServices _apiServices;

        public BookingService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// Paging is explicit here: pageNo and pageSize are sent in the parameter object as
        /// PageNumber and PageSize, so pageNo 2 and pageSize 20 go out as PageNumber 2 and PageSize
        /// 20.
        /// </summary>
        public Task<PaginatedResult<T>> GetCategoryList<T>(BaseModel baseModel, int pageNo, int pageSize)
            => _apiServices.GetPaginatedResult<T>($"{Route}/category", baseModel.PageName, baseModel.ActionName, new { PageNumber = pageNo, PageSize = pageSize });
        /// <summary>
        /// PicType is renamed to MediaTakenAtLocation in the parameter object, so callers pass the
        /// location tag under a different name from the API field.
        /// </summary>
        public Task<PaginatedResult<T>> GetBookingMedia<T>(BaseModel baseModel, int BookingId, string PicType)
            => _apiServices.GetPaginatedResult<T>($"{Route}/media", baseModel.PageName, baseModel.ActionName, new { BookingId, MediaTakenAtLocation = PicType });
        public Task<IResult<T>> DeleteBooking<T>(BaseModel baseModel, string Para1) => _apiServices.Delete<T>(Route, Para1);
        /// <summary>
        /// Both CancleBooking overloads post to the same /cancel route. One sends a full
        /// BookingModel and the other sends the BaseModel it is given, and overload resolution
        /// picks between them by the argument's static type.
        /// </summary>
        public Task<IResult<T>> CancleBooking<T>(BookingModel GetBookingByIdResponse) => _apiServices.Post<T>($"{Route}/cancel", GetBookingByIdResponse);
        public Task<IResult<T>> CancleBooking<T>(BaseModel baseModel) => _apiServices.Post<T>($"{Route}/cancel", baseModel);
        /// <summary>
        /// Falls back to baseModel.Id when BookingId is null. GetByBookingId(m) with m.Id 42
        /// requests 42, while GetByBookingId(m, 7) requests 7 whatever m.Id holds.
        /// </summary>
        public Task<IResult<T>> GetByBookingId<T>(BaseModel baseModel, int? BookingId = null)
            => _apiServices.GetResult<T>(Route, baseModel.PageName, baseModel.ActionName, BookingId ?? baseModel.Id);
        public Task<IResult<T>> GetByBookingNumber<T>(BaseModel baseModel, string BookingNumber = null)
            => _apiServices.GetResult<T>($"{Route}/number", baseModel.PageName, baseModel.ActionName, BookingNumber);
        /// <summary>
        /// CreateBooking has overloads for the dynamic and the fixed create model; both post to the
        /// base route, and the argument's static type chooses between them.
        /// </summary>
        public Task<IResult<T>> CreateBooking<T>(DynamicCreateBookingModel createBookingModel) => _apiServices.Post<T>(Route, createBookingModel);
        public Task<IResult<T>> CreateBooking<T>(CreateBookingModel createBookingModel) => _apiServices.Post<T>(Route, createBookingModel);
        /// <summary>
        /// Updates differ by model shape: the dynamic model is posted to /update, while
        /// UpdateBookingModel below puts the fixed model to the base route with Id converted to
        /// text as the identifier.
        /// </summary>
        public Task<IResult<T>> UpdateBooking<T>(DynamicCreateBookingModel createBookingModel) => _apiServices.Post<T>($"{Route}/update", createBookingModel);
        public Task<IResult<T>> UpdateBookingModel<T>(CreateBookingModel createBookingModel, int Id) => _apiServices.Put<T>(Route, createBookingModel, Id.ToString());
        public Task<IResult<T>> PatchBooking<T>(BaseModel baseModel) => _apiServices.Post<T>($"{Route}/patch", baseModel);
        /// <summary>
        /// Issues the same GetResult call as GetByBookingId without a BookingId, that is, the base
        /// route with baseModel.Id.
        /// </summary>
        public Task<IResult<T>> BookingReviewGetById<T>(BaseModel baseModel) => _apiServices.GetResult<T>(Route, baseModel.PageName, baseModel.ActionName, baseModel.Id);
        public Task<IResult<T>> GetGarageByBookingId<T>(BaseModel basemodel) => _apiServices.GetResult<T>($"{Route}/garage", basemodel.PageName, basemodel.ActionName);
        /// <summary>
        /// The /inspectiontask sub-path is read with GetResult and written by posting the
        /// BaseModel; the OE variant further down posts to /inspectiontaskoe instead.
        /// </summary>
        public Task<IResult<T>> GetAllInspectionAdditionalTasks<T>(BaseModel basemodel) => _apiServices.GetResult<T>($"{Route}/inspectiontask", basemodel.PageName, basemodel.ActionName);
        public Task<IResult<T>> AddInspectionAdditionalTasks<T>(BaseModel basemodel) => _apiServices.Post<T>($"{Route}/inspectiontask", basemodel);
        /// <summary>
        /// Passes null page and action names. The identifier is the BookingId string when one is
        /// given, and otherwise the model's BookingId as text, so a model with BookingId 7 and no
        /// override requests "7".
        /// </summary>
        public Task<IResult<T>> GetBookingDetailsIncludingServiceHistoryflag<T>(BookingDetailsByHistory bookingDetailsByHistory, string BookingId = null)
            => _apiServices.GetResult<T>(Route, null, null, BookingId ?? bookingDetailsByHistory.BookingId.ToString());
        /// <summary>
        /// The whole BookingServicesList model is handed over as the parameter object, with null
        /// page and action names.
        /// </summary>
        public Task<PaginatedResult<T>> GetServiceList<T>(BookingServicesList bookingServicesList)
            => _apiServices.GetPaginatedResult<T>($"{Route}/service", null, null, bookingServicesList);
        /// <summary>
        /// The /documentanditem sub-path is shared: this reads by BookingId, and the update below
        /// posts the whole VehicleDocumentAndItemsModel to it.
        /// </summary>
        public Task<IResult<T>> GetSelectedBookingDocumentAndItem<T>(BaseModel basemodel, int BookingId)
            => _apiServices.GetResult<T>($"{Route}/documentanditem", basemodel.PageName, basemodel.ActionName, BookingId);
        public Task<IResult<T>> UpdateCALLALIODocumentAndItems<T>(VehicleDocumentAndItemsModel vehicleDocumentAndItemsRequestModel)
            => _apiServices.Post<T>($"{Route}/documentanditem", vehicleDocumentAndItemsRequestModel);
        public Task<IResult<T>> AddDPInspectionAdditionalTaskOE<T>(BaseModel basemodel) => _apiServices.Post<T>($"{Route}/inspectiontaskoe", basemodel);
        /// <summary>
        /// PatchRequestBody must hold JSON array text, because JArray.Parse throws before any
        /// request is made if it does not. The parsed array goes to Patch on the base route with
        /// BookingId as text.
        /// </summary>
        public Task<IResult<T>> GarageAppointmentDateTime<T>(PatchBaseModel patchBaseModel, int BookingId)
            => _apiServices.Patch<T>(Route, JArray.Parse(patchBaseModel.PatchRequestBody), BookingId.ToString());
        public Task<IResult<T>> GetOperationsPartsFluidsByBookingId<T>(BaseModel baseModel)
            => _apiServices.GetResult<T>($"{Route}/operationspartsfluids", baseModel.PageName, baseModel.ActionName, baseModel.Id);
        /// <summary>
        /// Car delivery and service summary each pass BookingId as the identifier on their own
        /// sub-path.
        /// </summary>
        public Task<IResult<T>> GetCarDeliveryDetails<T>(BaseModel baseModel, int BookingId, string Param)
            => _apiServices.GetResult<T>($"{Route}/cardelivery", baseModel.PageName, baseModel.ActionName, BookingId);
        public Task<IResult<T>> GetBookingServiceSummary<T>(BaseModel baseModel, int BookingId, string Param)
            => _apiServices.GetResult<T>($"{Route}/servicesummary", baseModel.PageName, baseModel.ActionName, BookingId);
        public Task<IResult<T>> GetByVehicleId<T>(BaseModel baseModel, string VehicleId)
            => _apiServices.GetResult<T>($"{Route}/vehicle", baseModel.PageName, baseModel.ActionName, VehicleId);
        /// <summary>
        /// Sends the same Patch as GarageAppointmentDateTime: the parsed PatchRequestBody array
        /// against the base route, with BookingId as text. The same JSON array rule therefore
        /// applies.
        /// </summary>
        public Task<IResult<T>> PatchBookedService<T>(PatchBaseModel patchBaseModel, int BookingId, bool param, string CommonMethod)
            => _apiServices.Patch<T>(Route, JArray.Parse(patchBaseModel.PatchRequestBody), BookingId.ToString());
        /// <summary>
        /// Collection and delivery completion post the same ForceCompleteModel type, each to its
        /// own sub-path.
        /// </summary>
        public Task<IResult<T>> CompleteCollection<T>(ForceCompleteModel ForceComplete) => _apiServices.Post<T>($"{Route}/completecollection", ForceComplete);
        public Task<IResult<T>> CompleteDelivery<T>(ForceCompleteModel ForceComplete) => _apiServices.Post<T>($"{Route}/completedelivery", ForceComplete);
        /// <summary>
        /// The grid model is handed over whole as the parameter object, with null page and action
        /// names.
        /// </summary>
        public Task<PaginatedResult<T>> GetByFleetManagerId<T>(GetBookingGridModel getBookingGridModel)
            => _apiServices.GetPaginatedResult<T>($"{Route}/fleetmanager", null, null, getBookingGridModel);
        public Task<IResult<T>> SendBookingLink<T>(SendBookingLinkModel sendBookingLinkModel) => _apiServices.Post<T>($"{Route}/sendlink", sendBookingLinkModel);
        /// <summary>
        /// Goes to the Dashboard constant instead of Route, with AspNetUserId as the identifier.
        /// </summary>
        public Task<IResult<T>> GetById<T>(BaseModel baseModel, string AspNetUserId)
            => _apiServices.GetResult<T>(ApiConstants.Booking.Dashboard, baseModel.PageName, baseModel.ActionName, AspNetUserId);
        public Task<IResult<T>> ApproveByPackage<T>(ApproveFleetBookingModel ApproveFleetBooking) => _apiServices.Post<T>($"{Route}/approvebypackage", ApproveFleetBooking);
        /// <summary>
        /// Both BookingId and MileageSelectedForBooking go into the parameter object under those
        /// names.
        /// </summary>
        public Task<PaginatedResult<T>> getBookedServices<T>(BaseModel baseModel, int BookingId, int MileageSelectedForBooking)
            => _apiServices.GetPaginatedResult<T>($"{Route}/bookedservice", baseModel.PageName, baseModel.ActionName, new { BookingId, MileageSelectedForBooking });
        /// <summary>
        /// The /bookedservice sub-path is read paginated above and posted here. The variant below
        /// posts the same request model type to /bookedservicewithoutrules instead.
        /// </summary>
        public Task<IResult<T>> UpdateBookedServices<T>(UpdateBookingServicesRequestModel updateBookingServices) => _apiServices.Post<T>($"{Route}/bookedservice", updateBookingServices);
        public Task<IResult<T>> UpdateBookingServiceWithoutRules<T>(UpdateBookingServicesRequestModel updateBookingServices)
            => _apiServices.Post<T>($"{Route}/bookedservicewithoutrules", updateBookingServices);
        public Task<IResult<T>> ApproveBookingAndOE<T>(ToDoBookingRequest updateBookingServices) => _apiServices.Post<T>($"{Route}/approve", updateBookingServices);
        /// <summary>
        /// Diagnosis and ad hoc services follow one pattern: a GetResult by BookingId on the
        /// sub-path, and a Post of a request model to that same sub-path.
        /// </summary>
        public Task<IResult<T>> GetDiagnosisServiceList<T>(BaseModel baseModel, int BookingId)
            => _apiServices.GetResult<T>($"{Route}/diagnosisservice", baseModel.PageName, baseModel.ActionName, BookingId);
        public Task<IResult<T>> UpdateDiagnosisService<T>(DiagnosticServiceTypeRequestModel diagnosisServicesRequest)
            => _apiServices.Post<T>($"{Route}/diagnosisservice", diagnosisServicesRequest);
        public Task<IResult<T>> GetAdhocService<T>(BaseModel baseModel, int BookingId)
            => _apiServices.GetResult<T>($"{Route}/adhocservice", baseModel.PageName, baseModel.ActionName, BookingId);
        public Task<IResult<T>> UpdateAdhocService<T>(BaseModel baseRequest) => _apiServices.Post<T>($"{Route}/adhocservice", baseRequest);
        /// <summary>
        /// Deletes on the /media sub-path with Para1 as the identifier, whereas DeleteBooking uses
        /// the base route with its own Para1.
        /// </summary>
        public Task<IResult<T>> DeleteBookingPics<T>(BaseModel baseModel, string Para1) => _apiServices.Delete<T>($"{Route}/media", Para1);
    }
}
