/*
 * Enum of three address roles, numbered 0 to 2 in declaration order.
 */
namespace Fleet.Constants
{
    public enum BookingAddressBy
    {
        Employee,
        Manager,
        AuthorizedUser
    }
}
