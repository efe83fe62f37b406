/*
 * Renders the recurring fee invoice page in code: a breadcrumb and heading, then a card holding a
 * paged Telerik grid of invoices. The grid pulls each page through ReadItems from the base class,
 * which fills the rows and total. TotalRecord and Loader from that base decide whether the pager
 * and the small loading indicator appear. Each row shows the invoice number, its date converted
 * from UTC to a local long date, and a download link that opens the invoice path in a new tab. A
 * single Telerik tooltip, matched by element id, shows each link's localized title on hover.
 */
using Fleet.Resources.Account;
using Fleet.Resources.Shared;
using Fleet.Constants.CommonProperty;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Fleet.Environments;
using Fleet.Helper;
using Fleet.Shared;
using Application.Models;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CompanyClients.RecurringFee
{
    [Authorize]
    [Route("/recurringfeeinvoice")]
    public class RecurringFeeInvoiceList : RecurringFeeInvoiceListBase
    {
        [Inject] private IStringLocalizer<ResourceNavMenu> locNav { get; set; }
        [Inject] private IStringLocalizer<ResourceMainAccount> localizer { get; set; }
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals in source order so the renderer can match frames
        /// between renders; a new frame should get its own literal that keeps the order rising, not
        /// a reused or computed one.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Placed before the page content, the tooltip attaches to elements with id
            // hover-tooltip, which each download link below carries, and shows that element's
            // title on hover.
            builder.OpenComponent<TelerikTooltip>(0);
            builder.AddAttribute(1, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(2, "ShowOn", TooltipShowEvent.Hover);
            builder.AddAttribute(3, "Position", TooltipPosition.Bottom);
            builder.CloseComponent();

            builder.OpenElement(5, "section");
            builder.AddAttribute(6, "class", "pb-2");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "heading_top_section");
            builder.OpenElement(11, "nav");
            builder.AddAttribute(12, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(13, "aria-label", "breadcrumb");
            builder.OpenElement(14, "ol");
            builder.AddAttribute(15, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(16, "li");
            builder.AddAttribute(17, "class", "breadcrumb-item");
            // The first crumb is plain text; only the active crumb is wrapped in an anchor, and
            // that anchor has no href.
            builder.AddContent(18, locNav["admin"].Value);
            builder.CloseElement();
            builder.OpenElement(20, "li");
            builder.AddAttribute(21, "class", "breadcrumb-item active");
            builder.OpenElement(22, "a");
            builder.AddContent(23, locNav["recurringFeeInvoice"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "row pt-2 align-items-center");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "col-12");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "heading");
            builder.OpenElement(31, "h3");
            builder.AddAttribute(32, "class", "fw-bold mb-0");
            builder.AddContent(33, locNav["recurringFeeInvoice"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // These two closes end the outer div and the section, so the card below is a sibling
            // of the section, not inside it.
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "card shadow mb-4 mt-3");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "card-body");
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "table-responsive");

            // The loading component is rendered beside the grid, not in place of it, while the
            // base class has Loader set.
            if (Loader)
            {
                builder.OpenComponent<SmallLoading>(41);
                builder.CloseComponent();
            }

            builder.OpenComponent<TelerikGrid<RecurringFeeInvoiceModel>>(42);
            // The grid requests data through this callback when it first shows and on each page
            // change; ReadItems sets args.Data and args.Total.
            builder.AddAttribute(43, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            builder.AddAttribute(44, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(45, "Resizable", true);
            builder.AddAttribute(46, "Sortable", true);
            // TotalRecord starts at 0, so the pager stays hidden until a read returns a positive
            // count and the page renders again.
            builder.AddAttribute(47, "Pageable", TotalRecord > 0);
            builder.AddAttribute(48, "GridColumns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(49);
                columns.AddAttribute(50, "Field", "InvoiceNo");
                columns.AddAttribute(51, "Title", localizer["invoiceNo"].Value);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(53);
                columns.AddAttribute(54, "Field", "InvoiceDate");
                columns.AddAttribute(55, "Title", localizer["invoiceDate"].Value);
                // The template receives the row as object, so it is cast back to the model before
                // the UTC date is formatted as a local long date.
                columns.AddAttribute(56, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var invoice = context as RecurringFeeInvoiceModel;
                    cell.OpenElement(57, "span");
                    cell.AddContent(58, ConvertToDatetime.ConvertUtcToLocalDateInLongString(invoice.InvoiceDate));
                    cell.CloseElement();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(60);
                columns.AddAttribute(61, "Field", "Id");
                columns.AddAttribute(62, "Title", localizer["action"].Value);
                // The cell ignores the Id value and renders a download link instead; filtering is
                // turned off for this column.
                columns.AddAttribute(63, "Filterable", false);
                columns.AddAttribute(64, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var invoice = context as RecurringFeeInvoiceModel;
                    cell.OpenElement(65, "a");
                    // With ?. a null row gives a null href rather than an exception.
                    cell.AddAttribute(66, "href", invoice?.InvoicePath);
                    cell.AddAttribute(67, "target", "_blank");
                    cell.AddAttribute(68, "class", "btn fill-icon fill-grey-icon");
                    // Every row's link gets the same id so the one tooltip above matches all of
                    // them.
                    cell.AddAttribute(69, "id", "hover-tooltip");
                    cell.AddAttribute(70, "title", localizer["download"].Value);
                    cell.AddMarkupContent(71, "<i class='bx bx-download'></i>");
                    cell.CloseElement();
                }));
                columns.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
