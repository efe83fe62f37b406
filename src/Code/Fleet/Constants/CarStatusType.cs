/*
 * Vehicle status texts; InActive holds "Inactive", with a lower-case a.
 */
namespace Fleet.Constants
{
    public static class CarStatusType
    {
        public const string Infleet = "Infleet";
        public const string Active = "Active";
        public const string InActive = "Inactive";
    }
}
