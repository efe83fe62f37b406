namespace Fleet.Helper
{
    public static class ConvertToDatetime
    {
        public static string ConvertToString(DateTime? date) => date?.ToString("dd-MM-yyyy");

        public static string ConvertUtcToLocalDateInLongString(DateTime? date) => date?.ToLocalTime().ToString("dd MMMM yyyy");
    }
}
