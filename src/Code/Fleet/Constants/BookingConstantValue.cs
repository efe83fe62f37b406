/*
 * Two-member enum, Create = 0 and Update = 1 by declaration order.
 */
namespace Fleet.Constants
{
    public enum BookingConstantValue
    {
        Create,
        Update
    }
}
