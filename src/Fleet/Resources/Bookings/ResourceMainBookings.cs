namespace Fleet.Resources.Bookings
{
    /// <summary>
    /// Names the ResourceMainBookings resources for IStringLocalizer&lt;ResourceMainBookings&gt;.
    /// </summary>
    public class ResourceMainBookings
    {
    }
}
