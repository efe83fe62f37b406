using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IVehicleServiceBooking : IService
    {
    }
}
