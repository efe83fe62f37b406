/*
 * One configuration key name, valued exactly as its constant is spelled.
 */
namespace Fleet.Constants.CommonProperty
{
    public static class AppConfigAPIKey
    {
        public const string DispalyBookingLink = "DispalyBookingLink";
    }
}
