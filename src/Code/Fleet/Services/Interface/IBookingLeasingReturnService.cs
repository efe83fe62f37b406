/*
 * Leasing return flow with three reads, for employee leasing detail, the return checklist and
 * costing. It also has two actions, smart repair confirmation and return to leasor, and both take
 * a LeasingRequestModel.
 */
using Application.Models;
using Infrastructure.Wrapper;


namespace Fleet.Services.Interface
{
    public interface IBookingLeasingReturnService : IService
    {
        Task<IResult<T>> GetEmployeeLeasingDetail<T>(BaseModel baseModel, string Para1);
        Task<IResult<T>> GetBookingLeasingReturnCheckList<T>(BaseModel baseModel);
        Task<IResult<T>> GetBookingLeasingCostingDetail<T>(BaseModel baseModel,string Para1);
        Task<IResult<T>> ConfirmForSmartRepair<T>(LeasingRequestModel leasingRequestModel);
        Task<IResult<T>> ReturnToLeasor<T>(LeasingRequestModel leasingRequestModel);
    }
}
