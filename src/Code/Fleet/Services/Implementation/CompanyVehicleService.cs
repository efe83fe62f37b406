/*
 * Wraps the company vehicle API through IServices. It covers upcoming service reminders, contract
 * expiries and inspections, unassigned and manager-linked vehicle lists, vehicle create, read and
 * update, and invoice histories. Query-model reads pass the whole model as the parameter object
 * and reuse its page and action names, while simpler reads build an anonymous parameter object
 * from their arguments. Writes post or put a model, and each call returns the client's Task
 * unchanged.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class CompanyVehicleService : ICompanyVehicleService
    {
        private readonly IServices _apiServices;

        public CompanyVehicleService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// The fixed and dynamic reminder queries share the UpcomingServiceReminder route; only the
        /// model type handed over as the parameter object differs.
        /// </summary>
        public Task<PaginatedResult<T>> GetUpcomingServiceReminder<T>(UpcomingServiceReminderQueryModel upcomingServiceReminderQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.UpcomingServiceReminder, upcomingServiceReminderQuery.PageName, upcomingServiceReminderQuery.ActionName, upcomingServiceReminderQuery);
        public Task<PaginatedResult<T>> UpcomingServiceReminderForDynamic<T>(GetUpcomingServiceReminderForDynamicQueryRequestModel upcomingServiceReminderForDynamicQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.UpcomingServiceReminder, upcomingServiceReminderForDynamicQuery.PageName, upcomingServiceReminderForDynamicQuery.ActionName, upcomingServiceReminderForDynamicQuery);
        /// <summary>
        /// Contract expiry reads likewise share one route for the fixed and dynamic models, with
        /// the whole query model as the parameter object.
        /// </summary>
        public Task<PaginatedResult<T>> GetUpcomingContractExpiryVehicle<T>(VehicleContractExpiryQueryModel vehicleContractExpiryQuery, string AspNetUserId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.ContractExpiry, vehicleContractExpiryQuery.PageName, vehicleContractExpiryQuery.ActionName, vehicleContractExpiryQuery);
        public Task<PaginatedResult<T>> ContractExpiryForDynamic<T>(GetVehicleContractExpiryForDynamicQueryRequestModel vehicleContractExpiryForDynamicQuery, string AspNetUserId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.ContractExpiry, vehicleContractExpiryForDynamicQuery.PageName, vehicleContractExpiryForDynamicQuery.ActionName, vehicleContractExpiryForDynamicQuery);
        public Task<PaginatedResult<T>> GetUpcomingInspection<T>(GetUpcomingInspectionModel upcomingInspectionQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.UpcomingInspection, upcomingInspectionQuery.PageName, upcomingInspectionQuery.ActionName, upcomingInspectionQuery);

        /// <summary>
        /// Both unassigned reads put CompanyId into the path, so 12 gives {Unassigned}/12. This one
        /// also sends AspnetUserId in the parameter object, while the next sends no parameter
        /// object.
        /// </summary>
        public Task<PaginatedResult<T>> GetUnassigned<T>(BaseModel baseModel, string CompanyId, string AspnetUserId)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.CompanyVehicle.Unassigned}/{CompanyId}", baseModel.PageName, baseModel.ActionName, new { AspnetUserId });

        public Task<PaginatedResult<T>> GetUnassignedVehicle<T>(BaseModel baseModel, int CompanyId)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.CompanyVehicle.Unassigned}/{CompanyId}", baseModel.PageName, baseModel.ActionName);

        /// <summary>
        /// Both manager reads hit the Manager route and hand over the whole query model; they
        /// differ only in that model's type.
        /// </summary>
        public Task<PaginatedResult<T>> GetById<T>(SearchEmployeeVehicleQuery searchEmployeeVehicleQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.Manager, searchEmployeeVehicleQuery.PageName, searchEmployeeVehicleQuery.ActionName, searchEmployeeVehicleQuery);

        public Task<PaginatedResult<T>> GetClientCompanyVehiclesByManagerAspnetId<T>(GetClientCompanyVehiclesQueryRequestModel getClientCompanyVehiclesQueryRequest)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.Manager, getClientCompanyVehiclesQueryRequest.PageName, getClientCompanyVehiclesQueryRequest.ActionName, getClientCompanyVehiclesQueryRequest);

        public Task<IResult<T>> ExportVehicle<T>(BaseModel baseModel, string AspNetUserId)
            => _apiServices.GetResult<T>(ApiConstants.CompanyVehicle.ExportVehicle, baseModel.PageName, baseModel.ActionName, AspNetUserId);

        /// <summary>
        /// Employee unassignment and manager add and remove are Posts to their own routes; add and
        /// remove take the same AssignVehicleToManagerModel type.
        /// </summary>
        public Task<IResult<T>> UnassignedEmployee<T>(EmployeeModel employeeModel)
            => _apiServices.Post<T>(ApiConstants.CompanyVehicle.UnassignedEmployee, employeeModel);

        public Task<IResult<T>> AddToManagerVehicle<T>(AssignVehicleToManagerModel assignVehicleToManagerModel)
            => _apiServices.Post<T>(ApiConstants.CompanyVehicle.AddToManagerVehicle, assignVehicleToManagerModel);

        public Task<IResult<T>> RemoveFromManagerVehicle<T>(AssignVehicleToManagerModel assignVehicleToManagerModel)
            => _apiServices.Post<T>(ApiConstants.CompanyVehicle.RemoveFromManagerVehicle, assignVehicleToManagerModel);

        /// <summary>
        /// Single-vehicle read, create and update share the Base route. The update sends VehicleId
        /// as text as the identifier, so 34 becomes "34".
        /// </summary>
        public Task<IResult<T>> ById<T>(BaseModel baseModel, int VehicleId)
            => _apiServices.GetResult<T>(ApiConstants.CompanyVehicle.Base, baseModel.PageName, baseModel.ActionName, VehicleId);

        public Task<IResult<T>> Post<T>(VehicleModel vehicleModel)
            => _apiServices.Post<T>(ApiConstants.CompanyVehicle.Base, vehicleModel);

        public Task<IResult<T>> Put<T>(VehicleModel vehicleModel, int VehicleId)
            => _apiServices.Put<T>(ApiConstants.CompanyVehicle.Base, vehicleModel, VehicleId.ToString());

        /// <summary>
        /// Wheel sizes are deleted on their own route, with the WheelSizeId string as the
        /// identifier.
        /// </summary>
        public Task<IResult<T>> DeleteVehicleWheelSize<T>(BaseModel baseModel, string WheelSizeId)
            => _apiServices.Delete<T>(ApiConstants.CompanyVehicle.WheelSize, WheelSizeId);

        /// <summary>
        /// Paging is explicit here: VehicleId, PageNumber and PageSize all go into the parameter
        /// object, whereas the refuel history below sends only VehicleId.
        /// </summary>
        public Task<PaginatedResult<T>> GetBookingInvoiceHistory<T>(BaseModel baseModel, string VehicleId, int PageNumber, int PageSize)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.BookingInvoiceHistory, baseModel.PageName, baseModel.ActionName, new { VehicleId, PageNumber, PageSize });

        public Task<PaginatedResult<T>> GetBookingRefuelInvoiceHistory<T>(BaseModel baseModel, string VehicleId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.BookingRefuelInvoiceHistory, baseModel.PageName, baseModel.ActionName, new { VehicleId });

        /// <summary>
        /// Reads through the leasing-return Booking route, passing BookingId as the identifier and
        /// "vehicle" as the extra argument. This is the same form BookingLeasingReturnService uses
        /// for its leasing detail reads.
        /// </summary>
        public Task<IResult<T>> GetByBookingId<T>(BaseModel baseModel, string BookingId)
            => _apiServices.GetResult<T>(ApiConstants.BookingLeasingReturn.Booking, baseModel.PageName, baseModel.ActionName, BookingId, "vehicle");

        /// <summary>
        /// Searches by plate on the Search route, taking paging from the PaginatedBaseModel and
        /// adding CarPlateNumber, CompanyId and AspNetUserId. GetVehicleList below sends only the
        /// plate and the user id, with no paging values.
        /// </summary>
        public Task<PaginatedResult<T>> GetCompanyVehicleModelList<T>(PaginatedBaseModel paginatedBaseModel, string CarPlateNumber, string CompanyId, string AspNetUserId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.Search, paginatedBaseModel.PageName, paginatedBaseModel.ActionName, new { paginatedBaseModel.PageNumber, paginatedBaseModel.PageSize, CarPlateNumber, CompanyId, AspNetUserId });
        public Task<PaginatedResult<T>> GetVehicleList<T>(BaseModel baseModel, string CarPlateNumber, string AspNetUserId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.Search, baseModel.PageName, baseModel.ActionName, new { CarPlateNumber, AspNetUserId });
    }
}
