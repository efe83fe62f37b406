namespace Fleet.Helper
{
    /// <summary>
    /// Converts the API's UTC times to the user's local time and back.
    /// </summary>
    public static class ConvertToDatetime
    {
        public static string ConvertUtcToLocalDateInLongStringWithoutWeekday(DateTime? utc)
            => utc == null ? string.Empty : DateTime.SpecifyKind(utc.Value, DateTimeKind.Utc).ToLocalTime().ToString("dd MMMM yyyy, HH:mm");

        public static DateTime? ConvertUtcToLocalDateOnly(DateTime? utc)
            => utc == null ? null : DateTime.SpecifyKind(utc.Value, DateTimeKind.Utc).ToLocalTime().Date;

        public static DateTime ConvertLocalDateTimeToUtc(DateTime local)
            => DateTime.SpecifyKind(local, DateTimeKind.Local).ToUniversalTime();
    }
}
