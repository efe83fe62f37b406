/*
 * Declares the single call that gets a damage portal link for a given model.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IDamageServices : IService
    {
        Task<IResult<T>> GetDamagePortalLink<T>(GetDamagePortalModel getDamagePortalModel);
    }
}
