namespace Fleet.Constants
{
    public static class LoggerErrorMessageConstant
    {
        public const string ActionNameWithViewModel = "Action: {ActionName}, ViewModel: {ViewModel}";
    }
}
