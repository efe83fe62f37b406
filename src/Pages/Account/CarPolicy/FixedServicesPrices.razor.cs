/*
 * Shows a company's fixed service prices and lets the user edit and save one row at a time.
 * OnInitializedAsync runs Load, which fills a reusable request with CompanyId and page data and
 * replaces the list on success. Edit copies the chosen row into the single-row field and clears
 * displayFixedPrices. Save sends that row's service, price type and price, then on success reports
 * it, sets the flag back and reloads the list. Close sets the flag back without sending anything.
 * The local Loader flag is raised for the length of each call.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CarPolicy;

public class FixedServicesPricesBase : ComponentBase
{
    [Inject]
    private ICompanySettingService CompanySettingService { get; set; } = default!;

    [Inject]
    private ILogger<FixedServicesPricesBase> Logger { get; set; } = default!;

    [Inject]
    private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;

    [Inject]
    private IDisplayHelper DisplayHelper { get; set; } = default!;
    #region | parameters |
    [Inject]
    public GlobalValueState ValueStateManagement { get; set; } = default!;

    [Parameter]
    public int CompanyId { get; set; }
    #endregion
    #region | page |
    private string PageName = "FixedServicesPrices";
    #endregion
    #region  | Methods |

    protected override async Task OnInitializedAsync()
    {
        await Load();
    }
    protected async Task Load()
    {
        try
        {
            Loader = true;
            fixedServicesPriceListRequest.CompanyId = CompanyId;
            fixedServicesPriceListRequest.PageName = PageName;
            fixedServicesPriceListRequest.ActionName = "Post";
          
           
            PaginatedResult<FixedServicesPriceListResponce> registrationNumber = await CompanySettingService.GetListFixedServicesPrices<FixedServicesPriceListResponce>(fixedServicesPriceListRequest);
            // When the result is null or unsuccessful, the list keeps whatever it held before,
            // which is empty on the first load.
            if (registrationNumber != null && registrationNumber.Succeeded)
            {
                fixedServicesPriceListsResponce = registrationNumber.Data;
            }
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new
            {
               fixedServicesPriceListRequest
            }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            Loader = false;
          
        }
    }

    protected void Edit(int Id)
    {
        // This is the list's own item, not a copy. If no row has this id, the field becomes null,
        // and a later Save fails on the first property read and ends in its catch block.
        fixedServicesPriceListResponce = fixedServicesPriceListsResponce.Where(x => x.Id == Id).FirstOrDefault();
        // Cleared here and set back to true by Close or by a successful Save.
        displayFixedPrices = false;
    }


    protected async Task Save()
    {
        // Created outside the try block so the catch block can still log it.
        var requestValue = new FixedServicesPriceRequest();
        try
        {
            Loader = true;

            requestValue.CompanyId = CompanyId;
            requestValue.ServiceId = fixedServicesPriceListResponce.ServiceId;
            requestValue.PriceType = fixedServicesPriceListResponce.PriceType;
            requestValue.FixedPrice = fixedServicesPriceListResponce.Price;
            requestValue.PageName = PageName;
            requestValue.ActionName = "Post";
           
            IResult<bool> registrationNumber = await CompanySettingService.SendFixedServicesPrice<bool>(requestValue);
            if (registrationNumber != null && registrationNumber.Succeeded)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["priceUpdated"]));
                displayFixedPrices = true;
                // Load's own finally clears Loader before this method's finally runs. For example,
                // a successful save turns Loader on, then off inside Load, then off again here.
                await Load(); //get the data again
            }
            else if (registrationNumber != null && registrationNumber.Messages != null && registrationNumber.Messages.Any())
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(registrationNumber.Messages[0]));
            }
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Submit", JsonHelper.ToJson(new
            {
               requestValue
            }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            Loader = false;
        }
    }

    protected void Close()
    {
        // Leaves the edited row in its field and does not reload, so the list is not refreshed
        // from the server.
        displayFixedPrices = true;
    }
    #endregion
    #region | models |
    /// <summary>
    /// The same request object is reused by every Load call, with CompanyId and the names
    /// reassigned each time.
    /// </summary>
    private FixedServicesPriceListRequest fixedServicesPriceListRequest = new FixedServicesPriceListRequest();
    #endregion
    #region | view model |
    protected List<FixedServicesPriceListResponce> fixedServicesPriceListsResponce = new List<FixedServicesPriceListResponce>();
    /// <summary>
    /// Starts as an empty instance rather than null, and is replaced by Edit.
    /// </summary>
    protected FixedServicesPriceListResponce fixedServicesPriceListResponce = new FixedServicesPriceListResponce();
    protected bool displayFixedPrices = true;
    protected bool Loader;
    #endregion

}
