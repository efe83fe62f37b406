/*
 * Creates an order by posting an OrderModel to ApiConstants.Order.Base through the injected
 * IServices, returning the wrapped result as IResult of the caller's type T.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class OrderService : IOrderService
    {
        private readonly IServices _apiServices;

        public OrderService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<IResult<T>> CreateOrder<T>(OrderModel orderModel) => _apiServices.Post<T>(ApiConstants.Order.Base, orderModel);
    }
}
