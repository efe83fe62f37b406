using Telerik.Blazor.Components;

namespace Fleet.StateManagement
{
    /// <summary>
    /// Values the layout shares with the pages: its notification and its loader.
    /// </summary>
    public class GlobalValueState
    {
        private bool loader;

        public TelerikNotification NotificationComponent { get; set; }

        public bool Loader
        {
            get => loader;
            set
            {
                loader = value;
                OnChange?.Invoke();
            }
        }

        public event Action OnChange;
    }
}
