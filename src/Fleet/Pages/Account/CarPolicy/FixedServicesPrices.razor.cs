/*
 * Renders the fixed service prices card as a hover tooltip followed by a card with a header and a
 * body, all built by hand with RenderTreeBuilder. Two flags from the base class decide what shows.
 * displayFixedPrices switches between a paged price grid and an edit form for a single entry, and
 * it also decides whether the header shows confirm and close buttons. Loader replaces the body
 * with a small loading indicator. Clicking a grid row passes that row's Id to Edit. The form's
 * inputs write straight into fixedServicesPriceListResponce, and Save or Close act on that state.
 */
using Application.Models;
using Blazored.LocalStorage;
using Fleet.Constants.CommonProperty;
using Fleet.Environments;
using Fleet.Resources.Account;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System;

using Telerik.Blazor;
using Telerik.Blazor.Components;

using static System.Net.WebRequestMethods;
using AntDesign;
using MessageService = AntDesign.MessageService;

namespace Fleet.Pages.Account.CarPolicy
{
    [Authorize]
    public class FixedServicesPrices : FixedServicesPricesBase
    {
        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject]
        private IStringLocalizer<ResourceMainAccount> localizer { get; set; }
        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// BuildHeader and BuildBody write into the card div that is opened here, so both calls
        /// must stay between its OpenElement and the two closing CloseElement calls. Each call site
        /// keeps its own sequence number so that Blazor's diff can match frames between renders.
        /// The helpers use separate ranges: 9–29 for the header, 30 for the separator and 31 onward
        /// for the body.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The tooltip has no content of its own. It attaches to any element matching
            // #hover-tooltip and shows on hover, below that element.
            builder.OpenComponent<TelerikTooltip>(0);
            builder.AddAttribute(1, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(2, "ShowOn", Telerik.Blazor.TooltipShowEvent.Hover);
            builder.AddAttribute(3, "Position", Telerik.Blazor.TooltipPosition.Bottom);
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "mb-4");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "card shadow border-0");
            BuildHeader(builder);
            builder.AddMarkupContent(30, "\r\n        ");
            BuildBody(builder);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Writes the card header as a two-column row, with the localized title on the left and the
        /// action buttons on the right. It closes every element it opens, so the card div stays
        /// open for the body.
        /// </summary>
        private void BuildHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "card-header");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row");

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-sm-6 heading align-items-center d-flex");
            builder.OpenElement(15, "h6");
            builder.AddAttribute(16, "class", "d-flex");
            builder.AddContent(17, localizer["fxiedServicePrices"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(18, "\r\n                ");

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "col-sm-6 text-end");
            // Confirm and close appear only in form mode, and in list mode the right column stays
            // empty. Loader is not checked here, so the buttons still show while the body displays
            // the loading indicator.
            if (!displayFixedPrices)
            {
                builder.OpenElement(21, "button");
                // Creating the callback with this as the receiver makes the component re-render
                // after Save finishes, so any change to displayFixedPrices or Loader is picked up.
                builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                builder.AddAttribute(23, "class", "btn btn-default");
                builder.AddContent(24, locCommon["confirm"].Value);
                builder.CloseElement();
                builder.AddMarkupContent(25, "\r\n                        ");
                builder.OpenElement(26, "a");
                builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
                builder.AddAttribute(28, "class", "btn btn-border");
                builder.AddContent(29, locCommon["close"].Value);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Loader is tested first, so the loading indicator wins over both list mode and form mode.
        /// </summary>
        private void BuildBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "card-body");
            if (Loader)
            {
                builder.OpenComponent<SmallLoading>(33);
                builder.CloseComponent();
            }
            else if (displayFixedPrices)
            {
                BuildPriceList(builder);
            }
            else
            {
                BuildPriceForm(builder);
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps the price grid in a full-width, responsive table container.
        /// </summary>
        private void BuildPriceList(RenderTreeBuilder builder)
        {
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "row");
            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "col-12");
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "table-responsive");

            // The grid is paged by ConstantVariables.PageSize and cannot be sorted. Its rows come
            // from fixedServicesPriceListsResponce, the plural list field, not the single entry
            // that the form edits.
            builder.OpenComponent<TelerikGrid<FixedServicesPriceListResponce>>(40);
            builder.AddAttribute(41, "Data", fixedServicesPriceListsResponce);
            builder.AddAttribute(42, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(43, "Pageable", true);
            builder.AddAttribute(44, "Sortable", false);
            builder.AddAttribute(45, "GridColumns", new RenderFragment(BuildPriceColumns));
            // e.Item is cast to FixedServicesPriceListResponce, which works because the grid is
            // typed to that class. Edit then receives only the row's Id.
            builder.AddAttribute(45, "OnRowClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, e => Edit(((FixedServicesPriceListResponce)e.Item).Id)));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The columns bind by property-name strings, so renaming ServiceName or PriceInclMarkup on
        /// the row type would not fail to compile but would break the column. The grid shows
        /// PriceInclMarkup, while the form edits Price.
        /// </summary>
        private void BuildPriceColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(46);
            builder.AddAttribute(47, "Title", localizer["servicename"].Value);
            builder.AddAttribute(48, "Field", "ServiceName");
            builder.CloseComponent();
            builder.AddMarkupContent(49, "\r\n                                        ");
            builder.OpenComponent<GridColumn>(50);
            builder.AddAttribute(51, "Title", localizer["price"].Value);
            builder.AddAttribute(52, "Field", "PriceInclMarkup");
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds a two-field form bound to fixedServicesPriceListResponce, with a read-only
        /// service name and an editable price.
        /// </summary>
        private void BuildPriceForm(RenderTreeBuilder builder)
        {
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "row mt-3");

            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "col-xl-3 col-lg-6 mb-3");
            builder.OpenElement(57, "label");
            builder.AddContent(58, localizer["servicename"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(59, "\r\n                            ");
            builder.OpenComponent<TelerikTextBox>(60);
            builder.AddAttribute(61, "Class", "form-control");
            builder.AddAttribute(62, "Id", "MaxAgreedApprovalPriceByCartValue");
            builder.AddAttribute(63, "Placeholder", localizer["servicename"].Value);
            // The service name is disabled, so only the price can be changed. The value binding is
            // still wired so that the box shows the current name.
            builder.AddAttribute(64, "Enabled", false);
            builder.AddAttribute(65, "Value", fixedServicesPriceListResponce.ServiceName);
            builder.AddAttribute(66, "ValueChanged", EventCallback.Factory.Create<string>(this, value => fixedServicesPriceListResponce.ServiceName = value));
            builder.AddAttribute(67, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => fixedServicesPriceListResponce.ServiceName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(68, "\r\n                        ");

            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "col-xl-5 col-lg-6  mb-3");
            builder.OpenElement(71, "label");
            builder.AddContent(72, localizer["price"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(73, "\r\n                            ");
            builder.OpenComponent<TelerikNumericTextBox<decimal?>>(74);
            builder.AddAttribute(75, "Class", "form-control");
            builder.AddAttribute(76, "Id", "OePriceByCartValue");
            builder.AddAttribute(77, "Placeholder", localizer["price"].Value);
            // Min is passed as a decimal? to match the component's type parameter. Together with
            // Decimals it keeps the price at zero or above and limits it to two decimal places.
            builder.AddAttribute(78, "Min", (decimal?)0m);
            builder.AddAttribute(79, "Decimals", 2);
            builder.AddAttribute(80, "Value", fixedServicesPriceListResponce.Price);
            builder.AddAttribute(81, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => fixedServicesPriceListResponce.Price = value));
            // ValueExpression tells the component which field it is bound to. It is paired with
            // Value and ValueChanged as Blazor input components expect.
            builder.AddAttribute(82, "ValueExpression", (System.Linq.Expressions.Expression<Func<decimal?>>)(() => fixedServicesPriceListResponce.Price));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
