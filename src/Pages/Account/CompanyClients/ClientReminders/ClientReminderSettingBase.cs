/*
 * Code behind the client reminder settings page. On first load it shows the loader, reads the
 * company id from session storage, fills the drop-down with that company's clients and hides the
 * loader again. SelectClient records the chosen client.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Services.Interface;
using Microsoft.AspNetCore.Components;

namespace Fleet.Pages.Account.CompanyClients.ClientReminders;

public class ClientReminderSettingBase : ComponentBase
{
    [Inject] private ISessionStorageService SessionStorage { get; set; }
    [Inject] private ICompanyService CompanyService { get; set; }

    protected ClientReminderSettingView ViewModel { get; } = new();

    protected override async Task OnInitializedAsync()
    {
        ViewModel.Loader = true;
        var companyId = await SessionStorage.GetItemAsync<int>("CompanyId");
        var result = await CompanyService.GetClientsForDropDown<GetAllCompanyForDropDownResponseModel>(new BaseModel { PageName = ViewModel.PageName, ActionName = "Load" }, companyId);
        ViewModel.GetAllCompanyForDropDownResponse = result.Data ?? new();
        ViewModel.Loader = false;
    }

    protected void SelectClient(int? clientId)
    {
        ViewModel.SelectedClientId = clientId;
        ViewModel.SelectedClient = ViewModel.GetAllCompanyForDropDownResponse.FirstOrDefault(c => c.Id == clientId);
        // A null or zero id hides the reminders, because null > 0 is false; only a positive id
        // shows them.
        ViewModel.ShowClientReminders = clientId > 0;
    }
}
