/*
 * Renders the contract settings page as a hand-built render tree: a notification, then an edit
 * form whose body comes from BuildFormContent and whose grid columns come from BuildGridColumns.
 * The form edits one day count and lists service contract settings with checkbox selection. The
 * model, the selection, the processing flag, the button state and the submit handler are all
 * inherited from ContractSettingsBase. A valid submit runs UpdateDays, and while PageProcessing is
 * true a loading indicator replaces the form's inputs, grid and save button.
 */
using System.Collections.Generic;
using Application.Models;
using Fleet.Constants.CommonProperty;
using Fleet.Environments;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Configuration;

public class ContractSettings : ContractSettingsBase
{
    [Inject]
    private IProductEnvironment ProductEnvironment { get; set; } = default!;

    [Inject]
    IStringLocalizer<ResourceMainConfiguration> localizer { get; set; } = default!;

    [Inject]
    IStringLocalizer<ResourceCommon> locCommon { get; set; } = default!;

    [Inject]
    IStringLocalizer<ResourceMainBookings> locbooking { get; set; } = default!;

    /// <summary>
    /// Each builder method writes its own fragment, so its sequence numbers start again at 0.
    /// Within a method they must stay fixed literals, because the renderer matches frames between
    /// renders by these numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikNotification>(0);
        builder.AddAttribute(1, "Class", "demo-notification");
        builder.AddAttribute(2, "HorizontalPosition", NotificationHorizontalPosition.Right);
        builder.AddAttribute(3, "VerticalPosition", NotificationVerticalPosition.Bottom);
        // The captured reference is only assigned after this component has rendered, so
        // NotificationComponent is still null before the first render completes.
        builder.AddComponentReferenceCapture(4, component => NotificationComponent = (TelerikNotification)component);
        builder.CloseComponent();

        builder.OpenComponent<EditForm>(5);
        // The id "ContractSetting" must match the save button's form attribute, because that
        // attribute is how the button submits this form.
        builder.AddAttribute(6, "Model", (object)contractSettingModel);
        builder.AddAttribute(7, "id", "ContractSetting");
        // UpdateDays runs only after validation passes; a submit that fails validation shows the
        // messages and never calls it.
        builder.AddAttribute(8, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, UpdateDays));
        // The EditContext argument is ignored, and the method group converts to a RenderFragment
        // that draws the whole form body.
        builder.AddAttribute(9, "ChildContent", new RenderFragment<EditContext>(context => BuildFormContent));
        builder.CloseComponent();
    }

    private void BuildFormContent(RenderTreeBuilder builder)
    {
        // Applies the model's data annotations, so the ValidationMessage below and the
        // OnValidSubmit gate both depend on this validator.
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();

        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "card shadow border-0 mb-4");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "card-header");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "row");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "col-6 col-sm-8 heading align-items-center d-flex");
        builder.OpenElement(9, "h5");
        builder.AddAttribute(10, "class", "d-flex");
        builder.AddContent(11, localizer["contractsettings"].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(12, "<div class=\" col-6 col-sm-4 text-end\"></div>");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "card-body");
        // During processing the loader is the only thing drawn in the body. The day input, grid
        // and save button are absent until the flag clears.
        if (PageProcessing)
        {
            builder.OpenComponent<SmallLoading>(15);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "row mb-3");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col-12 mb-2");
            builder.AddContent(20, localizer["setthenumberofdays"].Value);
            builder.CloseElement();
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "col-lg-3 col-md-3 col-sm-4 col-7 mb-3  ");
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "d-flex align-items flex-nowrap");

            builder.OpenComponent<TelerikNumericTextBox<int?>>(25);
            builder.AddAttribute(26, "Class", "form-control");
            // The minimum only limits what the textbox accepts; anything enforced on submit comes
            // from the model's annotations.
            builder.AddAttribute(27, "Min", (int?)0);
            builder.AddAttribute(28, "Value", contractSettingModel.NoOfDaysToMandateBookingApproval);
            // The callback writes the value back to the model, so the next render passes the
            // updated value in through Value.
            builder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<int?>(this,
                value => contractSettingModel.NoOfDaysToMandateBookingApproval = value));
            // The expression identifies the model field to the EditContext. It must name the same
            // property as the ValidationMessage below, or errors will not appear next to this
            // input.
            builder.AddAttribute(30, "ValueExpression",
                (System.Linq.Expressions.Expression<System.Func<int?>>)(() => contractSettingModel.NoOfDaysToMandateBookingApproval));
            builder.CloseComponent();

            builder.OpenComponent<ValidationMessage<int?>>(31);
            builder.AddAttribute(32, "For",
                (System.Linq.Expressions.Expression<System.Func<int?>>)(() => contractSettingModel.NoOfDaysToMandateBookingApproval));
            builder.CloseComponent();

            builder.OpenElement(33, "label");
            builder.AddAttribute(34, "class", "pl-1 pt-1");
            builder.AddContent(35, localizer["days"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "row");
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "row");

            builder.OpenComponent<TelerikGrid<ServiceContractSettings>>(40);
            // The null-conditional hands the grid a null data source when the model is null.
            builder.AddAttribute(41, "Data", contractSettingModel?.ServiceContractSettings);
            builder.AddAttribute(42, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(43, "SelectionMode", GridSelectionMode.Multiple);
            builder.AddAttribute(44, "Pageable", true);
            builder.AddAttribute(45, "Class", "without-checkbox v-scroll-0 table-auto-width-mob");
            builder.AddAttribute(46, "Sortable", true);
            builder.AddAttribute(47, "Groupable", false);
            // This pair makes the selection two-way: without the changed callback, the grid's
            // selection would not be kept in SelectedItems and the next render would reset it.
            builder.AddAttribute(48, "SelectedItems", SelectedItems);
            builder.AddAttribute(49, "SelectedItemsChanged", EventCallback.Factory.Create<IEnumerable<ServiceContractSettings>>(this,
                items => SelectedItems = items));
            builder.AddAttribute(50, "GridColumns", (RenderFragment)BuildGridColumns);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "row pt-3");
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "col-lg-12 text-right");
            builder.OpenElement(55, "button");
            builder.AddAttribute(56, "type", "submit");
            builder.AddAttribute(57, "class", "btn btn-green");
            builder.AddAttribute(58, "form", "ContractSetting");
            // Blazor leaves out a boolean attribute when its value is false, so the button is only
            // disabled while IsButtonDisabled is true.
            builder.AddAttribute(59, "disabled", IsButtonDisabled);
            builder.AddContent(60, locCommon["save"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
    }

    private void BuildGridColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridColumn>(0);
        builder.AddAttribute(1, "Title", localizer["productgroups"].Value);
        builder.AddAttribute(2, "Field", "ProductGroupName");
        builder.AddAttribute(3, "Width", "200px");
        builder.CloseComponent();

        // With checkbox-only selection, clicking a row does not select it; only its checkbox
        // changes SelectedItems.
        builder.OpenComponent<GridCheckboxColumn>(4);
        builder.AddAttribute(5, "CheckBoxOnlySelection", true);
        builder.AddAttribute(6, "Width", "300px");
        // The header template replaces the usual select-all checkbox header with the localized
        // days-remaining caption.
        builder.AddAttribute(7, "HeaderTemplate", (RenderFragment)(header =>
        {
            header.AddContent(0, localizer["daysremaining"].Value);
        }));
        builder.CloseComponent();
    }
}
