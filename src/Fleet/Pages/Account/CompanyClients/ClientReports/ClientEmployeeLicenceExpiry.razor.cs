using Microsoft.AspNetCore.Components;

namespace Fleet.Pages.Account.CompanyClients.ClientReports;
[Route("/client-employee-licence-expiry")]
public partial class ClientEmployeeLicenceExpiry
{

}
