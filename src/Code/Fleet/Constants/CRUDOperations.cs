/*
 * Two-member enum, Delete = 0 and Patch = 1 by declaration order.
 */
namespace Fleet.Constants
{
    public enum CRUDOperations
    {
        Delete,
        Patch
    }
}
