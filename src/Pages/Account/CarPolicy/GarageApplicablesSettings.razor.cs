/*
 * Holds the state of the garage applicables settings page. It keeps loading and display flags, a
 * page name, an observable list of garage workshop metadata with the current selection and a
 * record count, and a JSON Patch document with a request model for describing changes. Loader
 * starts true and ShowComponets false, so the page starts out in a loading state.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Services;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CarPolicy;

public class GarageApplicablesSettingsView
{
    public bool ShowComponets { get; set; } = false;
    public string PageName { get; set; } = "GarageApplicablesSettingsBase";
    public ObservableCollection<MetaDataModel> ClientGarageWorkShopSystem { get; set; } = new ObservableCollection<MetaDataModel>();
    public bool IsButtonDisabled { get; set; }
    public bool IsChangeServices { get; set; } = false;

    public bool IsChangeEnabled { get; set; }

    /// <summary>
    /// A public field, not a property, that starts as a patch document with no operations.
    /// </summary>
    public JsonPatchDocument<GarageApplicablesSettingsPatchRequestModel> BasePatchRequest = new JsonPatchDocument<GarageApplicablesSettingsPatchRequestModel>();
    public GarageApplicablesSettingsPatchRequestModel GarageApplicablesSettingsPatchRequest { get; set; } = new GarageApplicablesSettingsPatchRequestModel();
    public bool Loader { get; set; } = true;
    public int TotalRecord { get; set; }
    /// <summary>
    /// Starts empty rather than null, so it can be enumerated before anything is selected.
    /// </summary>
    public IEnumerable<MetaDataModel> SelectedItems { get; set; } = Enumerable.Empty<MetaDataModel>();

}
