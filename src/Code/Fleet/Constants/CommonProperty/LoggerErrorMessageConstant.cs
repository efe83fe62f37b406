namespace Fleet.Constants.CommonProperty
{
    public static class LoggerErrorMessageConstant
    {
        public const string ActionNameWithViewModel = "Action: {ActionName}, ViewModel: {ViewModel}";
    }
}
