using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IGarageService : IService
    {
        Task<IResult<T>> SendBookingLinkToGarage<T>(SendBookingLinkGarageModel sendBookingLinkGarageModel);
        Task<IResult<T>> GetGarageDetailsByEmailId<T>(GetGarageDetailsByEmailIdModel getGarageDetailsByEmailIdModel);
    }
}
