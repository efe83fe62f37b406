/*
 * Declares a paginated list of recurring fee invoices, paged through PaginatedBaseModel.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IRecurringFeeService : IService
    {
        Task<PaginatedResult<T>> GetAllRecurringFeeInvoice<T>(PaginatedBaseModel paginatedBaseModel);
    }
}
