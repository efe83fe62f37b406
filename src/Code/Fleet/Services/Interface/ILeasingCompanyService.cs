/*
 * Declares the leasing company calls. They list by company and leasing mode or by search query,
 * and read, create, update and delete one leasing company; read, update and delete take its int id
 * apart from the model.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ILeasingCompanyService : IService
    {
        Task<PaginatedResult<T>> GetAllByCompanyLeasingMode<T>(BaseModel baseModel, string CompanyId, string LeasingCompanyMode);

        Task<PaginatedResult<T>> GetByCompanyId<T>(SearchLeasingCompanyQuery searchLeasingCompanyQuery, string CompanyId);

        Task<IResult<T>> GetLeasingCompany<T>(BaseModel baseModel, int Id);

        Task<IResult<T>> Post<T>(LeasingCompanyModel leasingCompanyModel);

        Task<IResult<T>> UpdateLeasingCompany<T>(LeasingCompanyModel leasingCompanyModel, int Id);

        Task<IResult<T>> DeleteLeasingCompany<T>(BaseModel baseModel, int Id);
    }
}
