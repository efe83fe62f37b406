namespace GlobalValues
{
    /// <summary>
    /// The environment the program runs in (dev, qa, uat, biz, prod), from the settings.
    /// </summary>
    public static class CurrentEnv
    {
        public static string Environment { get; set; } = string.Empty;
    }
}
