namespace Fleet.Constants
{
    public static class LoggerErrorMessageConstant
    {
        public const string ActionNameWithViewModel = "{ActionName} failed with {ViewModel}";
    }
}
