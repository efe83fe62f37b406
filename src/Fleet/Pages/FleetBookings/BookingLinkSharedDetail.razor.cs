/*
 * Renders a page that lists shared booking links, with a from/to date filter above a paged,
 * sortable grid. The render tree is built by hand and relies on members of the base class: the
 * date pickers write into `baseModel`, the search and clear buttons call `SearchDate` and `Clear`,
 * key presses go to `KeyHandlerTb`, and the grid pulls each page through `ReadItems`. `Loader` and
 * `TotalRecord` decide whether the spinner and the pager appear, and the grid instance is stored
 * in `GridRef`. The action column shows a reshare button only for expired links that are not
 * excluded from resharing, and calls one of two send methods depending on who the link was shared
 * with.
 */
using Application.Models;
using Blazored.LocalStorage;
using Fleet.Helper;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System;
using System.Linq.Expressions;
using System.Web;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings
{
    /// <summary>
    /// Only authenticated users reach this page, and the route has no parameters.
    /// </summary>
    [Authorize]
    [Route("/BookingLinkSharedDetail")]
    public class BookingLinkSharedDetail : BookingLinkSharedDetailBase
    {
        #region [Variable]

        /// <summary>
        /// The `[Inject]` properties are set by the component's dependency injection before the
        /// first render, so the `null!` initializers only silence nullable warnings. This one
        /// supplies the breadcrumb's first item.
        /// </summary>
        [Inject]
        IStringLocalizer<Fleet.Resources.Shared.ResourceNavMenu> locNav { get; set; } = null!;

        [Inject]
        IStringLocalizer<Fleet.Resources.Account.ResourceMainAccount> Mainlocalizer { get; set; } = null!;

        [Inject]
        IStringLocalizer<Fleet.Resources.Common.ResourceCommon> locCommon { get; set; } = null!;

        [Inject]
        IStringLocalizer<Fleet.Resources.Bookings.ResourceMainBookings> localizer { get; set; } = null!;

        [Inject] private Environments.IProductEnvironment ProductEnvironment { get; set; }
        #endregion

        /// <summary>
        /// Sequence numbers are fixed literals in increasing source order so that Blazor's diff can
        /// match frames between renders. Gaps are harmless, but a number must never be computed or
        /// reused for a different frame inside the same builder.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "pb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "heading_top_section");
            builder.OpenElement(6, "nav");
            builder.AddAttribute(7, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(8, "aria-label", "breadcrumb");
            builder.OpenElement(9, "ol");
            builder.AddAttribute(10, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(11, "li");
            builder.AddAttribute(12, "class", "breadcrumb-item");
            // The breadcrumb and the page heading use the same `SelfBookingLinks` resource. A
            // missing key falls back to the key name as its value, so a typo shows raw text
            // instead of throwing.
            builder.AddContent(13, locNav["fleetOperations"].Value);
            builder.CloseElement();
            builder.OpenElement(15, "li");
            builder.AddAttribute(16, "class", "breadcrumb-item active");
            builder.AddAttribute(17, "aria-current", "page");
            builder.AddContent(18, locCommon["SelfBookingLinks"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row pt-2 align-items-center");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "col-12");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "heading");
            builder.OpenElement(26, "h3");
            builder.AddAttribute(27, "class", "fw-bold mb-0");
            builder.AddContent(28, locCommon["SelfBookingLinks"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // These last two closes end the outer div and the section opened at the top, so the
            // header block is complete and the loader and cards below render as its siblings.
            builder.CloseElement();
            builder.CloseElement();

            // The `Loading` component sits before the cards instead of replacing them, so the
            // filter and the grid stay rendered while `Loader` is true.
            if (Loader)
            {
                builder.OpenComponent<Loading>(29);
                builder.CloseComponent();
            }

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "card shadow mb-4");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "card-body");
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "row");

            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "col-xl-2 col-lg-3 col-md-4 col-sm-4");
            // The floating label takes the date picker as its `ChildContent`, so the label text
            // floats over the picker's input.
            builder.OpenComponent<TelerikFloatingLabel>(38);
            builder.AddAttribute(39, "Text", localizer["FromDate"].Value);
            builder.AddAttribute(40, "Class", "w-100");
            builder.AddAttribute(41, "ChildContent", (RenderFragment)(labelBuilder =>
            {
                labelBuilder.OpenElement(42, "span");
                // The span wraps the picker so that key presses inside the picker's input bubble
                // up to `KeyHandlerTb`.
                labelBuilder.AddAttribute(43, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
                labelBuilder.OpenComponent<TelerikDatePicker<DateTime?>>(44);
                labelBuilder.AddAttribute(45, "Class", "form-control");
                // The day, month and year are shown zero-padded and separated by dashes, day
                // first.
                labelBuilder.AddAttribute(46, "Format", "dd-MM-yyyy");
                // `Value`, `ValueChanged` and `ValueExpression` together are what `@bind-Value`
                // would generate. Choosing a date only updates `baseModel.FromDate`, and nothing
                // here reloads the grid.
                labelBuilder.AddAttribute(47, "Value", baseModel.FromDate);
                labelBuilder.AddAttribute(48, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => baseModel.FromDate = value));
                labelBuilder.AddAttribute(49, "ValueExpression", (Expression<Func<DateTime?>>)(() => baseModel.FromDate));
                labelBuilder.CloseComponent();
                labelBuilder.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "col-xl-2 col-lg-3 col-md-4 col-sm-4");
            builder.OpenComponent<TelerikFloatingLabel>(53);
            builder.AddAttribute(54, "Text", localizer["ToDate"].Value);
            builder.AddAttribute(55, "Class", "w-100");
            builder.AddAttribute(56, "ChildContent", (RenderFragment)(labelBuilder =>
            {
                labelBuilder.OpenElement(57, "span");
                labelBuilder.AddAttribute(58, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
                labelBuilder.OpenComponent<TelerikDatePicker<DateTime?>>(59);
                labelBuilder.AddAttribute(60, "Class", "form-control");
                labelBuilder.AddAttribute(61, "Format", "dd-MM-yyyy");
                // This picker is bound to `baseModel.ToDate` in the same way as the from-date
                // picker.
                labelBuilder.AddAttribute(62, "Value", baseModel.ToDate);
                labelBuilder.AddAttribute(63, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => baseModel.ToDate = value));
                labelBuilder.AddAttribute(64, "ValueExpression", (Expression<Func<DateTime?>>)(() => baseModel.ToDate));
                labelBuilder.CloseComponent();
                labelBuilder.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "col-xxl-1 col-xl-1 col-lg-2 col-md-12 pt-lg-4 pb-2 pb-sm-0 text-right text-xl-left ");
            builder.OpenElement(68, "div");
            builder.AddAttribute(69, "class", "d-inline-flex");
            builder.OpenElement(70, "button");
            builder.AddAttribute(71, "type", "button");
            builder.AddAttribute(72, "class", "btn btn-default mb-4 ml-1");
            // The callback is created with `this` as its receiver, so the component re-renders
            // once `SearchDate` finishes.
            builder.AddAttribute(73, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SearchDate));
            builder.AddMarkupContent(74, "<i class='bx bx-search d-flex'></i>");
            builder.CloseElement();
            builder.OpenElement(76, "button");
            builder.AddAttribute(77, "type", "button");
            builder.AddAttribute(78, "class", "btn btn-border mb-4 ml-2");
            // The clear button calls the base-class `Clear` handler.
            builder.AddAttribute(79, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clear));
            builder.AddMarkupContent(80, "<i class='bx bx-x d-flex'></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", "card border-0");
            builder.OpenElement(84, "div");
            builder.AddAttribute(85, "class", "card-body shadow-sm ");
            builder.OpenElement(86, "div");
            builder.AddAttribute(87, "class", "table-responsive new-fleet-table table-add-action");
            // With `OnRead` set, the grid holds no full data set. Every page or sort change raises
            // `ReadItems`, which must supply that page's rows and the total count through the
            // event args.
            builder.OpenComponent<TelerikGrid<BookingLinkSharedDetailModel>>(88);
            builder.AddAttribute(89, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            builder.AddAttribute(90, "PageSize", Fleet.Constants.CommonProperty.ConstantVariables.PageSize);
            builder.AddAttribute(91, "Resizable", true);
            builder.AddAttribute(92, "Sortable", true);
            // The pager is shown only when the last read reported records. An empty result hides
            // the pager and leaves only the no-data message.
            builder.AddAttribute(93, "Pageable", TotalRecord > 0);
            builder.AddAttribute(94, "Class", "table-btn-setting new-fleet-table-inner");
            builder.AddAttribute(95, "GridColumns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(96);
                columns.AddAttribute(97, "Width", "190px");
                columns.AddAttribute(98, "Title", localizer["ManagerSharedLink"].Value);
                // Each `Field` string must match a property name of
                // `BookingLinkSharedDetailModel`, because the grid binds and sorts by that name.
                // If the property is renamed, this column stops binding without a compile error.
                columns.AddAttribute(99, "Field", "ManagerName");
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(101);
                columns.AddAttribute(102, "Width", "150px");
                columns.AddAttribute(103, "Title", localizer["clientName"].Value);
                columns.AddAttribute(104, "Field", "ClientName");
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(106);
                columns.AddAttribute(107, "Width", "150px");
                columns.AddAttribute(108, "Title", localizer["licenseplate"].Value);
                columns.AddAttribute(109, "Field", "LicensePlateNumber");
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(111);
                columns.AddAttribute(112, "Width", "150px");
                columns.AddAttribute(113, "Title", localizer["LinkSharedWith"].Value);
                columns.AddAttribute(114, "Field", "LinkSharedUser");
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(116);
                columns.AddAttribute(117, "Width", "180px");
                columns.AddAttribute(118, "Title", localizer["LinkSharedOnEmail"].Value);
                columns.AddAttribute(119, "Field", "LinkSharedOnEmail");
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(121);
                columns.AddAttribute(122, "Title", localizer["LinkSharedDate"].Value);
                columns.AddAttribute(123, "Width", "150px");
                // Date columns use templates instead of a `Field`. Each cell converts the row's
                // UTC value to a local date string at render time, and the row arrives as
                // `object`, so it is cast back to the model.
                columns.AddAttribute(124, "Template", (RenderFragment<object>)(context => cell =>
                    cell.AddContent(125, ConvertToDatetime.ConvertUtcToLocalDateInString((context as BookingLinkSharedDetailModel).LinkSharedDate))));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(127);
                columns.AddAttribute(128, "Width", "150px");
                columns.AddAttribute(129, "Title", localizer["LinkStatus"].Value);
                columns.AddAttribute(130, "Field", "LinkStatus");
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(132);
                columns.AddAttribute(133, "Title", localizer["SharedLinkExpiryDate"].Value);
                columns.AddAttribute(134, "Width", "150px");
                columns.AddAttribute(135, "Template", (RenderFragment<object>)(context => cell =>
                    cell.AddContent(136, ConvertToDatetime.ConvertUtcToLocalDateInString((context as BookingLinkSharedDetailModel).LinkExpiryDate))));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(138);
                columns.AddAttribute(139, "Width", "150px");
                columns.AddAttribute(140, "Title", localizer["BookingNumber"].Value);
                columns.AddAttribute(141, "Field", "BookingNo");
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(143);
                columns.AddAttribute(144, "Title", localizer["ReminderSentDate"].Value);
                columns.AddAttribute(145, "Width", "150px");
                columns.AddAttribute(146, "Template", (RenderFragment<object>)(context => cell =>
                    cell.AddContent(147, ConvertToDatetime.ConvertUtcToLocalDateInString((context as BookingLinkSharedDetailModel).ReminderSentDate))));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(149);
                columns.AddAttribute(150, "Title", localizer["action"].Value);
                columns.AddAttribute(151, "Width", "150px");
                // The method group is cast so that the grid receives a per-row fragment built by
                // `RenderActionColumn`.
                columns.AddAttribute(152, "Template", (RenderFragment<object>)RenderActionColumn);
                columns.CloseComponent();
            }));
            // The grid shows this paragraph when a read returns no rows.
            builder.AddAttribute(167, "NoDataTemplate", (RenderFragment)(noData =>
            {
                noData.OpenElement(168, "p");
                noData.AddContent(169, locCommon["noRecordFound"].Value);
                noData.CloseElement();
            }));
            // Capturing the reference gives base-class code access to the grid instance. `GridRef`
            // stays unset until the grid has rendered once.
            builder.AddComponentReferenceCapture(170, value => GridRef = (TelerikGrid<BookingLinkSharedDetailModel>)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the action cell for one row and leaves it empty unless every check passes. For
        /// example, a row with status "Expired", `ExcludeReshare` null and shared user "Auth User"
        /// gets a reshare button that calls `SendBookingLink`. The same row with `ExcludeReshare`
        /// true gets an empty cell.
        /// </summary>
        private RenderFragment RenderActionColumn(object context) => cell =>
        {
            var model = context as BookingLinkSharedDetailModel;
            // The comparison is exact and case-sensitive. A null model or a null status also fails
            // it, so the cell stays empty.
            if (model?.DBLinkStatus != "Expired")
                return;

            // Only `ExcludeReshare` equal to true blocks the button. Null and false both let it
            // through.
            if (model?.ExcludeReshare != null && model?.ExcludeReshare != false)
                return;

            // Only the exact text "Auth User" selects `SendBookingLink`. Any other value, null
            // included, falls through to the garage send button below.
            if (model?.LinkSharedUser == "Auth User")
            {
                // The two branches use separate sequence ranges (153–159 and 160–166) because they
                // render different frames. The `return` after this block makes sure at most one
                // button is emitted per cell.
                cell.OpenElement(153, "button");
                cell.AddAttribute(154, "type", "button");
                cell.AddAttribute(155, "class", "btn send-booking mr-2 mb-2");
                cell.AddAttribute(156, "tabindex", "103");
                // The lambda captures this row's `model`, so each button resends that row's link
                // and not the last row rendered.
                cell.AddAttribute(157, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => SendBookingLink(model))));
                // Markup content is inserted as raw HTML for the icon. The localized label that
                // follows is added as text, so it is encoded.
                cell.AddMarkupContent(158, "<i class=\"bx bx-paper-plane pr-2\"></i> ");
                cell.AddContent(159, localizer["Reshare"].Value);
                cell.CloseElement();
                return;
            }

            cell.OpenElement(160, "button");
            cell.AddAttribute(161, "type", "button");
            cell.AddAttribute(162, "class", "btn send-booking mr-2 mb-2");
            cell.AddAttribute(163, "tabindex", "103");
            // This branch renders the same button but sends through `SendGarageBookingLink`.
            cell.AddAttribute(164, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => SendGarageBookingLink(model))));
            cell.AddMarkupContent(165, "<i class=\"bx bx-paper-plane pr-2\"></i> ");
            cell.AddContent(166, localizer["Reshare"].Value);
            cell.CloseElement();
        };
    }
}
