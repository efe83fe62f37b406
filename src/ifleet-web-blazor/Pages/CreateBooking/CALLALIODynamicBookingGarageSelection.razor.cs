using Fleet.Environments;
using Fleet.Helper;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;
using static System.Net.Mime.MediaTypeNames;

namespace Fleet.Pages.CreateBooking
{
    [Route("/garage-selection")]
    public partial class CALLALIODynamicBookingGarageSelection : CALLALIODynamicBookingGarageSelectionBase
    {
    }
}
