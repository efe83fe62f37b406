/*
 * Holds the state of a page for configuring which services are assigned to a client company. This
 * covers the company dropdown list and chosen client, paging values for the services query, the
 * services shown in a Telerik grid with the rows selected in it, and flags for the delete dialog,
 * loaders and edit mode.
 */
#region Namespaces

using System.Collections.ObjectModel;
using Fleet.Resources.Account;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Telerik.Blazor.Components;
using JsonHelper = Fleet.Helper.JsonHelper;
using Application.Models;
using System.Collections.Generic;
using System.Linq;
using Fleet.Constants;
using Fleet.Helper;
using Newtonsoft.Json;

#endregion

namespace Fleet.Pages.Account.CarPolicy;

public class ConfigureClientServicesView
{
    public bool IsDeleteConfirmDialogVisible { get; set; }
    public EventCallback<bool> UserResponse { get; set; }
    public bool ServiceLoader { get; set; }
    public bool IsButtonDisabled { get; set; }
    public string PageName { get; set; } = "ConfigureClientServicesBase";
    public string PageHeader { get; set; } = "create-new-designation";
    public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; } = new();
    public GetAllCompanyForDropDownResponseModel? SelectedClient { get; set; }
    public int? SelectedClientId { get; set; }
    public int PageNumber { get; set; } = 1;
    /// <summary>
    /// Paging defaults to the first page of 100 records.
    /// </summary>
    public int PageSize { get; set; } = 100;
    public int TotalRecord { get; set; }
    public SaveClientServicesCommandRequestModel SaveClientServicesCommandRequest { get; set; } = new();
    /// <summary>
    /// An ObservableCollection raises change notifications when items are added or removed.
    /// </summary>
    public ObservableCollection<GetAllServicesByCompanyIdResponseModel> GetAllServicesByCompanyIdResponse = new();
    /// <summary>
    /// Starts as an empty sequence rather than null, so it can be enumerated before any row is
    /// selected.
    /// </summary>
    public IEnumerable<GetAllServicesByCompanyIdResponseModel> SelectedItems { get; set; } = Enumerable.Empty<GetAllServicesByCompanyIdResponseModel>();
    public bool ShowClientServices { get; set; }
    public bool IsChangeServices { get; set; } = false;
    public TelerikGrid<GetAllServicesByCompanyIdResponseModel> GridRef { get; set; }
    public GetAllServicesByCompanyIdQueryRequestModel GetAllServicesByCompanyIdQueryRequest { get; set; } = new();
}
