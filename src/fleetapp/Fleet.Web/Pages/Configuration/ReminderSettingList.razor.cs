namespace Fleet.Pages.Configuration
{
    public partial class ReminderSettingList 
    {
    }
}
