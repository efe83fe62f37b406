/*
 * Loads one company's settings into this component's view model when the component starts.
 * OnInitializedAsync calls GetCompanyClientInfoById, which turns on the shared loader flag and
 * stamps the reusable base model with page and action names. It asks the service for settings only
 * when CompanyId is positive, and copies them in only on a successful, non-null result. A failure
 * is logged with the id and the current settings and shown as a notification. In every outcome the
 * loader is cleared and ShowComponets is set, so the page renders.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CarPolicy;
public class DynamicPricingCompanySettingsView
{
    public bool ShowComponets { get; set; }
    public string PageName { get; set; } = "DynamicPricingCompanySettingsBase";
    public CompanySettingResponseModel CompanySettingResponse { get; set; } = new CompanySettingResponseModel();

}
public class DynamicPricingCompanySettingsBase : ComponentBase
{
    [Parameter]
    public int? CompanyId { get; set; }

    [Inject]
    private ICompanySettingService CompanySettingService { get; set; } = default!;

    [Inject]
    public GlobalValueState ValueStateManagement { get; set; } = default!;

    [Inject]
    public ILogger<DynamicPricingCompanySettingsBase> Logger { get; set; } = default!;

    [Inject]
    private IStringLocalizer<ResourceMainAccount> LocalizerComman { get; set; } = default!;

    [Inject]
    private IDisplayHelper DisplayHelper { get; set; } = default!;

    #region  | Methods |

    protected override async Task OnInitializedAsync()
    {
        await GetCompanyClientInfoById();
    }

    public async Task GetCompanyClientInfoById()
    {
        try
        {
            ValueStateManagement.Loader = true;
            // This copy happens before the page name is changed to "Update" below, so the first
            // request carries "DynamicPricingCompanySettingsBase". Only a later call on the same
            // instance would carry "Update".
            baseModel.PageName = ViewModel.PageName;
            baseModel.ActionName = "GetCompanyClientInfoById";

            // A null, zero or negative CompanyId skips the fetch. The view then keeps its empty
            // CompanySettingResponseModel, and the finally block still shows the components.
            if (CompanyId > 0)
            {
                ViewModel.PageName = "Update";
                // The null fallback to 0 is never reached here, because the enclosing check
                // already requires a positive value.
                IResult<CompanySettingResponseModel> result = await CompanySettingService.CompanySettingById<CompanySettingResponseModel>(baseModel, CompanyId ?? 0);
                if (result.Succeeded && result.Data != null)
                {
                    ViewModel.CompanySettingResponse = result.Data;
                }

            }

        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetCompanyInfoById", JsonHelper.ToJson(new
            {
                Id = CompanyId,
                ViewModel = ViewModel.CompanySettingResponse
            }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
        }
        finally
        {
            ValueStateManagement.Loader = false;
            // Set in finally, so the components appear even after an exception or an empty result.
            ViewModel.ShowComponets = true;
        }
    }
    /// <summary>
    /// A single instance is reused by every call, so its page and action names are overwritten each
    /// time.
    /// </summary>
    private BaseModel baseModel = new BaseModel();

    #endregion

    #region | view model |
    public DynamicPricingCompanySettingsView ViewModel = new DynamicPricingCompanySettingsView();


    #endregion

}
