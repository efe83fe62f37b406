namespace Fleet
{
    public static class StringExtention
    {
        public static string NullOrEmptyReturnDash(string value) => CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(value);

        /// <summary>Shows the first letter and the domain of an e-mail address.</summary>
        public static string MaskEmail(string email)
        {
            var at = email.IndexOf('@');
            return at <= 1 ? email : email[0] + new string('*', at - 1) + email[at..];
        }

        /// <summary>Shows the last four characters.</summary>
        public static string MaskData(string value) => value.Length <= 4 ? value : new string('*', value.Length - 4) + value[^4..];

        public static string MaskBankInfo(string value) => MaskData(value);
    }
}
