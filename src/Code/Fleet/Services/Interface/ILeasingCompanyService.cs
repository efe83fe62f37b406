using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ILeasingCompanyService : IService
    {
        Task<PaginatedResult<T>> GetAllByCompanyLeasingMode<T>(BaseModel baseModel, string CompanyId, string LeasingCompanyMode);
    }
}
