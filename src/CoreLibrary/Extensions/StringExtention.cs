namespace CoreLibrary.Extensions
{
    public static class StringExtention
    {
        /// <summary>
        /// The text, or a dash where there is none.
        /// </summary>
        public static string NullOrEmptyReturnDash(this string value) => string.IsNullOrWhiteSpace(value) ? "-" : value;
    }
}
