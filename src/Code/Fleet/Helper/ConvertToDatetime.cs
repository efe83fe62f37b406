/*
 * Formats dates for display, most of them first turning a stored UTC value into the machine's
 * local time through Local. Most methods return null for a null or unparseable input;
 * ConvertUtcToLongDateInString gives "-" and ConvertUtcToLocalDateTimeInString gives an empty
 * string instead.
 */
using System.Globalization;

namespace Fleet.Helper
{
    /// <summary>
    /// Dates as the pages show them.
    /// </summary>
    public static class ConvertToDatetime
    {
        /// <summary>
        /// SpecifyKind relabels without shifting, so 10:00 Unspecified becomes 10:00 UTC, which
        /// ToLocalTime then moves, e.g. to 12:00 at UTC+2.
        /// </summary>
        private static DateTime? Local(DateTime? utc) => utc.HasValue ? DateTime.SpecifyKind(utc.Value, DateTimeKind.Utc).ToLocalTime() : null;

        /// <summary>
        /// No conversion here: the date is formatted as stored, not shifted to local time.
        /// </summary>
        public static string ConvertToString(DateTime? date) => date?.ToString("dd.MM.yyyy");
        public static string ConvertUtcToLocalDateInLongStringWithoutWeekday(DateTime? date) => Local(date)?.ToString("dd MMMM yyyy, HH:mm");
        public static string ConvertUtcToLocalDateInLongStringWithoutWeekdayAndTime(DateTime? date) => Local(date)?.ToString("dd MMMM yyyy");
        public static string ConvertUtcToLocalDateInLongStringWithoutYear(DateTime? date) => Local(date)?.ToString("dddd, dd MMMM, HH:mm");
        public static string ConvertUtcToLocalDateInLongString(DateTime? date) => Local(date)?.ToString("dddd, dd MMMM yyyy");
        public static string ConvertUtcToLongDateInString(DateTime? date) => Local(date)?.ToString("dd MMMM yyyy") ?? "-";
        public static string ConvertUtcToLocalDateInString(DateTime? date) => Local(date)?.ToString("dd.MM.yyyy HH:mm");
        public static string ConvertUtcToLocalDateInStringDropoff(DateTime? date) => Local(date)?.ToString("dd-MM-yyyy");
        public static string ConvertDateToCulture(DateTime date, string culture) => date.ToString("d", new CultureInfo(culture));
        public static DateTime? ConvertUtcToLocalDateOnly(DateTime? utc) => Local(utc)?.Date;
        public static DateTime ConvertLocalDateTimeToUtc(DateTime local) => DateTime.SpecifyKind(local, DateTimeKind.Local).ToUniversalTime();

        /// <summary>
        /// Unlike Local, this keeps the input's Kind: a value already marked Local is not shifted,
        /// while Unspecified is treated as UTC.
        /// </summary>
        public static string ConvertUtcToLocalDateTimeInString(DateTime? utc)
            => utc?.ToLocalTime().ToString("dd-MM-yyyy HH:mm") ?? string.Empty;

        /// <summary>
        /// Parses with the invariant culture; null or unparseable text yields null, so the two
        /// methods below return null too.
        /// </summary>
        public static DateTime? ConvertStringToDate(string date) => DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;

        public static string ConvertDayString(string date) => ConvertStringToDate(date)?.ToString("ddd");

        public static string ConvertDateString(string date) => ConvertStringToDate(date)?.ToString("dd.MM");
    }
}
