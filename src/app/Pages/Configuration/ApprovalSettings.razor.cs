/*
 * Builds the approval-settings card for a Blazor page directly in the render tree: a notification
 * host, a loading placeholder while PageProcessing is true, and otherwise a form for how
 * pre-approved prices are set. The option picked in the radio group decides whether a single
 * cart-value limit or a table of per-product-group limits is shown. Edits go straight into
 * approveSettingsModel and its items through two-way bindings, and the save button calls the
 * inherited UpdateApproveSettings, which sees those edits already in place. The notification
 * instance is captured into NotificationComponent so that inherited code can show messages.
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using CoreLibrary;
using Fleet.Environments;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System;
using System.Linq.Expressions;
using System.Net.Http;
using Telerik.Blazor;
using Telerik.Blazor.Components;


namespace Fleet.Pages.Configuration
{
    /// <summary>
    /// Page state and actions (PageProcessing, MetaDataList, approveSettingsModel,
    /// NotificationComponent, UpdateApproveSettings) are inherited; this class adds only the
    /// injected localizers and the markup.
    /// </summary>
    public class ApprovalSettings : ApprovalSettingsBase
    {

        /// <summary>
        /// Supplies shared labels such as the save button text, while localizer supplies this
        /// page's own headings and captions.
        /// </summary>
        [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] private IStringLocalizer<ResourceMainConfiguration> localizer { get; set; }
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Sequence numbers are fixed per source position so the diff can match frames between
        /// renders; gaps in the numbering are allowed because they only need to increase.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The notification is rendered before the loading check, so it stays in the tree and
            // keeps its captured reference while the page is busy.
            builder.OpenComponent<TelerikNotification>(0);
            builder.AddAttribute(1, "Class", "demo-notification");
            builder.AddAttribute(2, "HorizontalPosition", NotificationHorizontalPosition.Right);
            builder.AddAttribute(3, "VerticalPosition", NotificationVerticalPosition.Bottom);
            // The reference is assigned after rendering, so NotificationComponent is still unset
            // during the first render pass.
            builder.AddComponentReferenceCapture(4, component => NotificationComponent = (TelerikNotification)component);
            builder.CloseComponent();

            // While processing, only the notification and the Loading component are emitted; the
            // return skips the whole card.
            if (PageProcessing)
            {
                builder.OpenComponent<Loading>(5);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card shadow");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "card-header bg-white");
            builder.OpenElement(10, "h6");
            builder.AddAttribute(11, "class", "heading-6");
            builder.AddContent(12, localizer["approvalsettings"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "card-body");

            builder.OpenElement(16, "p");
            builder.AddContent(17, localizer["preapprovedagreements"].Value);
            builder.CloseElement();

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "row w-100 pb-4 pt-4 ");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "col-xl-3 col-lg-4 col-12");
            builder.AddContent(23, localizer["setpreapprovedpricesby"].Value);
            builder.CloseElement();
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "col-xl-7 col-lg-8 col-12");
            // Each option comes from MetaDataList: MetadataValue is the string stored in the model
            // and DisplayValue is the label shown.
            builder.OpenComponent<TelerikRadioGroup<MetaDataModel, string>>(27);
            builder.AddAttribute(28, "Data", MetaDataList);
            builder.AddAttribute(29, "ValueField", "MetadataValue");
            builder.AddAttribute(30, "TextField", "DisplayValue");
            builder.AddAttribute(31, "LabelPosition", RadioGroupLabelPosition.Before);
            builder.AddAttribute(32, "Layout", RadioGroupLayout.Vertical);
            builder.AddAttribute(33, "Class", "ml-2");
            builder.AddAttribute(34, "Value", approveSettingsModel.SetPreApprovedPricesBy);
            // Because the callback is created with this as receiver, the page re-renders after the
            // change, so the branch below switches layouts as soon as the user picks another
            // option.
            builder.AddAttribute(35, "ValueChanged", EventCallback.Factory.Create<string>(this, value => approveSettingsModel.SetPreApprovedPricesBy = value));
            builder.AddAttribute(36, "ValueExpression", (Expression<Func<string>>)(() => approveSettingsModel.SetPreApprovedPricesBy));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // The comparison is exact and case-sensitive: "ByCartValue" shows the single limit
            // box, and null or any other value shows the per-group table.
            if (approveSettingsModel.SetPreApprovedPricesBy == "ByCartValue")
            {
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "row pb-3");
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "col-xl-3 col-lg-4 pb-2");
                builder.AddContent(41, localizer["approvalrules"].Value);
                builder.CloseElement();
                builder.OpenElement(43, "div");
                builder.AddAttribute(44, "class", "col-xl-4 col-lg-7 col-sm-7 col-8");
                builder.OpenComponent<TelerikNumericTextBox<decimal?>>(45);
                // Min 0 stops negative limits in the box, while the nullable type still allows it
                // to be left empty.
                builder.AddAttribute(46, "Min", (decimal?)0m);
                builder.AddAttribute(47, "Value", approveSettingsModel.MaxAgreedApprovalPriceByCartValue);
                builder.AddAttribute(48, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => approveSettingsModel.MaxAgreedApprovalPriceByCartValue = value));
                builder.AddAttribute(49, "ValueExpression", (Expression<Func<decimal?>>)(() => approveSettingsModel.MaxAgreedApprovalPriceByCartValue));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(50, "div");
                builder.AddAttribute(51, "class", "row");
                builder.OpenElement(52, "table");
                builder.AddAttribute(53, "class", "table mb-0 table-layout_responsive");

                builder.OpenElement(54, "tr");
                builder.OpenElement(55, "th");
                builder.AddContent(56, localizer["productgroups"].Value);
                builder.CloseElement();
                builder.OpenElement(58, "th");
                builder.AddContent(59, localizer["maxpriceagreedformaintenance"].Value);
                builder.CloseElement();
                builder.CloseElement();

                // When the list is null, the table shows only its header row.
                if (approveSettingsModel != null && approveSettingsModel.MaxAgreedApprovalPriceByService != null)
                {
                    // Each iteration has its own item variable, so the lambdas below update the
                    // item belonging to their own row.
                    foreach (AgreedApprovalPriceByService item in approveSettingsModel.MaxAgreedApprovalPriceByService)
                    {
                        // Every row reuses the same sequence numbers and has no key, so rows are
                        // matched by position between renders.
                        builder.OpenElement(60, "tr");
                        builder.OpenElement(61, "td");
                        builder.AddContent(62, item.ProductGroupName);
                        builder.CloseElement();
                        builder.OpenElement(64, "td");
                        builder.OpenElement(65, "span");
                        builder.OpenComponent<TelerikNumericTextBox<decimal?>>(66);
                        builder.AddAttribute(67, "Min", (decimal?)0m);
                        builder.AddAttribute(68, "Value", item.MaxAgreedApprovalPrice);
                        builder.AddAttribute(69, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => item.MaxAgreedApprovalPrice = value));
                        builder.AddAttribute(70, "ValueExpression", (Expression<Func<decimal?>>)(() => item.MaxAgreedApprovalPrice));
                        builder.CloseComponent();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }

                // Closes the table and then its surrounding row div.
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "row pt-3");
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "class", "col-lg-12 text-right");
            builder.OpenElement(75, "button");
            builder.AddAttribute(76, "type", "submit");
            builder.AddAttribute(77, "class", "btn btn-green");
            // Edits are already written into the model through the bindings above, so the handler
            // receives no form values, only the mouse event.
            builder.AddAttribute(78, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UpdateApproveSettings));
            builder.AddContent(79, locCommon["save"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Closes the card body and then the outer card opened at the top.
            builder.CloseElement();
            builder.CloseElement();
        }

    }
}
