/*
 * Blazor page served at "/personal-profile-section", extending PersonalProfileBase with an
 * injected product environment.
 */
using Microsoft.AspNetCore.Components;
using Fleet.Environments;

namespace Fleet.Pages.Account;

[Route($"/personal-profile-section")] 

public partial class PersonalProfile : PersonalProfileBase
{
    /// <summary>
    /// Blazor sets this after construction, so it is null inside the constructor.
    /// </summary>
    [Inject] IProductEnvironment ProductEnvironment { get; set; }
}
