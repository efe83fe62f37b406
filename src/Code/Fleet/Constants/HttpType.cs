/*
 * Two-member enum, Post = 0 and Delete = 1 by declaration order.
 */
namespace Fleet.Constants
{
    public enum HttpType
    {
        Post,
        Delete
    }
}
