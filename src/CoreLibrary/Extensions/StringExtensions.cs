namespace CoreLibrary.Extensions
{
    public static class StringExtensions
    {
        public static string NullOrEmptyReturnDash(this string value) => string.IsNullOrWhiteSpace(value) ? "-" : value;
    }
}
