using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace Fleet.Pages.FleetBookings;
[Authorize]
[Route("/sendbookinglink")]
public partial class SendBookingLink : SendBookingLinkBase
{
    
}
