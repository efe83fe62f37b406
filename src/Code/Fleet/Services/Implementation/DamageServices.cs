/*
 * Requests a damage portal link by posting the given model to ApiConstants.Damage.PortalLink
 * through the injected IServices, returning the result wrapped as IResult of the caller's chosen
 * type T.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class DamageServices : IDamageServices
    {
        private readonly IServices _apiServices;

        public DamageServices(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<IResult<T>> GetDamagePortalLink<T>(GetDamagePortalModel getDamagePortalModel)
            => _apiServices.Post<T>(ApiConstants.Damage.PortalLink, getDamagePortalModel);
    }
}
