namespace Fleet.Constants;

public static class LoggerErrorMessageConstant
{
    public const string ActionNameWithViewModel = "Error in {ActionName} with {ViewModel}";
}
