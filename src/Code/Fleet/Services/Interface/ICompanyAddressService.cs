/*
 * Company addresses: create and update take a CostCenterModel, and delete takes a
 * CompanyOfficeAddressModel plus an id. There are also several reads, all paged except GetById.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface;

public interface ICompanyAddressService : IService
{
    Task<IResult<T>> Post<T>(CostCenterModel costCenterModel);
    Task<IResult<T>> Put<T>(CostCenterModel costCenterModel, int Id);
    Task<IResult<T>> Delete<T>(CompanyOfficeAddressModel DeleteItem, int id);
    Task<PaginatedResult<T>> ById<T>(BaseModel baseModel, int CompanyId);
    /// <summary>
    /// CompanyId is a string here but an int in ById.
    /// </summary>
    Task<PaginatedResult<T>> GetAddressType<T>(BaseModel baseModel, string CompanyId, string Param);
    Task<IResult<T>> GetById<T>(BaseModel baseModel, string AddressId);
    Task<PaginatedResult<T>> GetAllClientsDropdown<T>(BaseModel baseModel);
    Task<PaginatedResult<T>> GetAllClientsByCompanyIdForDropDown<T>(BaseModel baseModel);
}
