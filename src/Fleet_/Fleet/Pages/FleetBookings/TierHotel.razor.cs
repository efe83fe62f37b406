namespace Fleet.Pages.FleetBookings
{
    public partial class TierHotel
    {
    }
}
