namespace Fleet.Constants
{
    /// <summary>
    /// Message templates for the pages' error logs.
    /// </summary>
    public static class LoggerErrorMessageConstant
    {
        public const string ActionNameWithViewModel = "Action: {ActionName}, view model: {ViewModel}";
    }
}
