/*
 * Declares the one call that creates an order from an order model.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IOrderService : IService
    {
        Task<IResult<T>> CreateOrder<T>(OrderModel orderModel);
    }
}
