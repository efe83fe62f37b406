using Fleet.Services.Interface;

namespace Fleet.Services.Implementation
{
    public class VehicleServiceBooking : IVehicleServiceBooking
    {
    }
}
