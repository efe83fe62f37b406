/*
 * Loads the user's module communication preference into the view model when the page initializes,
 * and saves the edited details back. PageProcessing is set to true before each of these steps and
 * back to false when it finishes. The save returns an integer code that selects the notification:
 * 1 reports success and reloads the company settings list, 0 reports that the data exists, and -1
 * reports an error.
 */
#nullable enable
using Fleet.Environments;
using Fleet.Pages.Configuration.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Configuration
{
    public class CommunicationPreferncesBase : FleetBasePage
    {
        [Inject] IProductEnvironment ProductEnvironment { get; set; } = default!;
        protected override async Task OnInitializedAsync()
        {
            PageProcessing = true;
            // The base initialization is awaited first, so the preference fetch below starts only
            // after it has finished.
            await base.OnInitializedAsync();

            var communicationPreference = await ViewModel.GetModuleCommunicationPreferenceMaster(UserDetails);
            ViewModel.SetCommunicationPreference(communicationPreference);
            PageProcessing = false;
        }



        protected async Task Save()
        {
            PageProcessing = true;
            // The details are read from the view model's current state, so they include the user's
            // edits.
            var oModuleCommunicationPreferenceMaster = ViewModel.GetCommunicationPreferenceDetails();

            switch (await ViewModel.SaveModuleCommunicationPreferenceMaster(oModuleCommunicationPreferenceMaster, UserDetails))
            {
                case 1:
                    {
                        this.ViewModel.GetNotificationContent("saveitemsmsg", NotificationType.Success);
                        this.ViewModel.GetCompanySettingsList();
                        break;
                    }
                case 0:
                    {
                        this.ViewModel.GetNotificationContent("dataexists", NotificationType.Info);
                        break;
                    }

                case -1:
                    {
                        this.ViewModel.GetNotificationContent("insertionerrormsg", NotificationType.Error);
                        break;
                    }
                // Any other result code shows no notification.
                default:
                    break;
            }
            PageProcessing = false;
        }
    }
}
