/*
 * Client type texts, both held entirely in lower case.
 */
namespace Fleet.Constants
{
    public static class ClientTypes
    {
        public const string Customer = "customer";
        public const string Client = "client";
    }
}
