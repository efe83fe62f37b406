/*
 * Lists recurring fee invoices from ApiConstants.RecurringFee.Invoices through the injected
 * IServices.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class RecurringFeeService : IRecurringFeeService
    {
        private readonly IServices _apiServices;

        public RecurringFeeService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// The model's general Id field is renamed to CompanyId in the filter, next to its
        /// PageNumber and PageSize, so callers must put the company id in Id.
        /// </summary>
        public Task<PaginatedResult<T>> GetAllRecurringFeeInvoice<T>(PaginatedBaseModel paginatedBaseModel)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.RecurringFee.Invoices, paginatedBaseModel.PageName, paginatedBaseModel.ActionName,
                new { CompanyId = paginatedBaseModel.Id, paginatedBaseModel.PageNumber, paginatedBaseModel.PageSize });
    }
}
