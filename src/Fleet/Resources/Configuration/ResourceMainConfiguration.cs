namespace Fleet.Resources.Configuration
{
    /// <summary>
    /// Names the ResourceMainConfiguration resources for IStringLocalizer&lt;ResourceMainConfiguration&gt;.
    /// </summary>
    public class ResourceMainConfiguration
    {
        public static string selectReminder => nameof(selectReminder);
        public static string selectDayAndMonth => nameof(selectDayAndMonth);
    }
}
