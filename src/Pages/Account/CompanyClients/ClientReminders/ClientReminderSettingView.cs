/*
 * Holds page state for client reminder settings: a company dropdown list, the chosen client and
 * its id, that company's services with their request model, and loading flags.
 */
using System.Collections.ObjectModel;
using Application.Models;

namespace Fleet.Pages.Account.CompanyClients.ClientReminders;

public class ClientReminderSettingView
{
    public string? PageName { get; set; } = "ClientReminderSettingBase";
    public bool RemiderLoader { get; set; }
    public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; } = new();
    public bool ShowClientReminders { get; set; }

    //services
    public GetAllCompanyForDropDownResponseModel? SelectedClient { get; set; } = null;
    public int? SelectedClientId { get; set; } = null;
    /// <summary>
    /// ObservableCollection raises CollectionChanged on each add or remove, so listeners see edits
    /// without the field being reassigned.
    /// </summary>
    public ObservableCollection<GetAllServicesByCompanyIdResponseModel> GetAllServicesByCompanyIdResponse = new();

    public GetAllServicesByCompanyIdQueryRequestModel GetAllServicesByCompanyIdQueryRequest { get; set; } = new();
    public bool Loader { get; set; } 
}
