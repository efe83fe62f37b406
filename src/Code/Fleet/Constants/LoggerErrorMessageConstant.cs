namespace Fleet.Constants
{
    /// <summary>
    /// Message templates of the pages' error logs.
    /// </summary>
    public static class LoggerErrorMessageConstant
    {
        public const string ActionNameWithViewModel = "Error in {ActionName} with {ViewModel}";
    }
}
