using System.Text;

namespace Fleet.Helper
{
    public static class CommonMethod
    {
        /// <summary>
        /// A text sent along with a call (a section's name), base64-encoded.
        /// </summary>
        public static string EnCodeString(string value) => Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? string.Empty));

        public static bool IsDigitsOnly(string value) => value.All(char.IsDigit);
    }
}
