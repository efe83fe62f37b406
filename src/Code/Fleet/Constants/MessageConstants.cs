/*
 * Fixed user-facing error texts, reached as MessageConstants.Comman.Exeception and
 * MessageConstants.Comman.NetworkFailure.
 */
namespace Fleet.Constants
{
    public static class MessageConstants
    {
        public static class Comman
        {
            public const string Exeception = "Something went wrong, please try again.";
            public const string NetworkFailure = "The file could not be uploaded, please check the connection and try again.";
        }
    }
}
