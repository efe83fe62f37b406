/*
 * Reminder service code texts; Uvv holds the upper-case value "UVV".
 */
namespace Fleet.Constants.CommonProperty
{
    public static class ReminderServiceCode
    {
        public const string Uvv = "UVV";
        public const string WinterTyre = "WinterTyre";
        public const string SummerTyre = "SummerTyre";
    }
}
