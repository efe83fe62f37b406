using Fleet.Environments;
using Fleet.Helper;
using Fleet.NotificationMessages;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Services;
using Fleet.Shared.ToastConfirmMessage;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;
using static System.Net.Mime.MediaTypeNames;
using Toast = Fleet.NotificationMessages.Toast;

namespace Fleet.Pages.CreateBooking
{
    [Route("/garage-selection")]
    public partial class CALLALIODynamicBookingGarageSelection : CALLALIODynamicBookingGarageSelectionBase
    {
    }
}
