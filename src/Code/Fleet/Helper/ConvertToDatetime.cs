namespace Fleet.Helper
{
    public static class ConvertToDatetime
    {
        public static string ConvertUtcToLocalDateInLongStringWithoutWeekdayAndTime(DateTime? utc)
            => utc?.ToLocalTime().ToString("dd MMMM yyyy") ?? string.Empty;

        public static string ConvertUtcToLocalDateTimeInString(DateTime? utc)
            => utc?.ToLocalTime().ToString("dd-MM-yyyy HH:mm") ?? string.Empty;
    }
}
