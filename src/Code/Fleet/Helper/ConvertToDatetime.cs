namespace Fleet.Helper
{
    /// <summary>
    /// Dates as the pages show them.
    /// </summary>
    public static class ConvertToDatetime
    {
        public static string ConvertToString(DateTime? date) => date?.ToString("dd.MM.yyyy");
        public static string ConvertUtcToLocalDateInString(DateTime? date) => date?.ToLocalTime().ToString("dd.MM.yyyy");
        public static string ConvertUtcToLocalDateInLongStringWithoutWeekdayAndTime(DateTime? date) => date?.ToLocalTime().ToString("dd MMMM yyyy");
    }
}
