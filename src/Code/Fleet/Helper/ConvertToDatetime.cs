namespace Fleet.Helper
{
    public static class ConvertToDatetime
    {
        public static string ConvertUtcToLocalDateInLongStringWithoutWeekdayAndTime(DateTime? date)
            => date?.ToLocalTime().ToString("dd MMMM yyyy") ?? string.Empty;
    }
}
