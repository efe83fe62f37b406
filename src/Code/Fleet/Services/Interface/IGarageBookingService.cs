/*
 * Declares the one call that posts a booking built from a garage request model.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IGarageBookingService : IService
    {
        Task<IResult<T>> PostBooking<T>(GarageRequestModel garageRequestModel);
    }
}
