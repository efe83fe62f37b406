/*
 * Three reminder type texts, each set through nameof, so a value cannot drift from its name.
 */
namespace Fleet.Constants.CommonProperty
{
    public static class ServiceReminderType
    {
        public const string ServiceReminder1 = nameof(ServiceReminder1);
        public const string ServiceReminder2 = nameof(ServiceReminder2);
        public const string ServiceReminder3 = nameof(ServiceReminder3);
    }
}
