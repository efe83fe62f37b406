/*
 * Renders a document list panel in one of two layouts, chosen by the inherited BookingDocumentList
 * flag. The booking layout shows a Telerik grid of checklist documents with a view button per row
 * that calls the inherited ViewDocuments. The service layout shows a header with a close link,
 * then either a grid of uploaded documents with download links or a no-records message. Data, the
 * loader flag and the handlers all come from ServiceDocumentListBase; this class only builds the
 * markup with hand-numbered sequence values.
 */
using System.Linq;
using Application.Models;
using AntDesign;
using Azure.Core;
using Fleet.Constants.CommonProperty;
using Fleet.Environments;
using Fleet.Helper;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings
{
    public class ServiceDocumentList : ServiceDocumentListBase
    {
        [Inject] IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] IStringLocalizer<ResourceMainBookings> localizer { get; set; }
        [Inject] IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// A single tooltip is rendered first in both layouts and attaches on hover to every
        /// element with id hover-tooltip, which the per-row action buttons and links set along with
        /// a title.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikTooltip>(0);
            builder.AddAttribute(1, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(2, "ShowOn", Telerik.Blazor.TooltipShowEvent.Hover);
            builder.AddAttribute(3, "Position", Telerik.Blazor.TooltipPosition.Bottom);
            builder.CloseComponent();

            // Both branches use disjoint ranges of sequence numbers (4 to 41 for bookings, 42 to
            // 101 for services), so switching layouts never reuses a number for a different
            // element.
            if (BookingDocumentList)
            {
                RenderBookingDocuments(builder);
                return;
            }

            RenderServiceDocuments(builder);
        }

        /// <summary>
        /// Builds an outer margin div, then a card with a plain header and a body. Inside the body
        /// are an optional loader and a responsive wrapper around the grid.
        /// </summary>
        private void RenderBookingDocuments(RenderTreeBuilder builder)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", " mt-4 mb-4");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card shadow");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "card-header");
            builder.AddContent(10, localizer["bookingDocuments"].Value);
            builder.CloseElement();

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "card-body");
            // The loader is added above the grid rather than in place of it, so the grid still
            // renders while documents are loading.
            if (LoaderDocument)
            {
                builder.OpenComponent<Fleet.Shared.Loading>(14);
                builder.CloseComponent();
            }

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "table-responsive");
            builder.OpenComponent<TelerikGrid<BookingCheckListDocumentResponseModel>>(17);
            builder.AddAttribute(18, "Data", bookingCheckListDocumentResponseModels);
            builder.AddAttribute(19, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(20, "Sortable", true);
            // The pager only appears when there is at least one row; an empty list shows the grid
            // without paging.
            builder.AddAttribute(21, "Pageable", bookingCheckListDocumentResponseModels.Count() > 0);
            builder.AddAttribute(22, "GridColumns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(23);
                columns.AddAttribute(24, "Field", "FinalCheckListName");
                columns.AddAttribute(25, "Title", localizer["documentType"].Value);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(27);
                columns.AddAttribute(28, "Title", localizer["jobDate"].Value);
                // The template receives each row as object and casts it back with as. JobDate is
                // shown as a local date string converted from UTC.
                columns.AddAttribute(29, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var document = context as BookingCheckListDocumentResponseModel;
                    cell.AddContent(30, ConvertToDatetime.ConvertUtcToLocalDateInString(document.JobDate));
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(32);
                columns.AddAttribute(33, "Title", locCommon["action"].Value);
                columns.AddAttribute(34, "Filterable", false);
                columns.AddAttribute(35, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var model = context as BookingCheckListDocumentResponseModel;
                    cell.OpenElement(36, "button");
                    // The lambda captures this row's model, so each button opens its own checklist
                    // by id and name.
                    cell.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewDocuments(model.FinalCheckListId, model.FinalCheckListName)));
                    cell.AddAttribute(38, "class", "btn fill-icon fill-green-icon");
                    cell.AddAttribute(39, "id", "hover-tooltip");
                    cell.AddAttribute(40, "title", locCommon["view"].Value);
                    cell.AddMarkupContent(41, "<i class='bx bxs-show'></i>");
                    cell.CloseElement();
                }));
                columns.CloseComponent();
            }));
            builder.CloseComponent();
            // These four closes end, in order, the table-responsive div, the card body, the card
            // and the outer margin div opened at the top of this method.
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Same card shell as the booking layout, but the header is split into two half-width
        /// columns, with the title on the left and a close link on the right that calls the
        /// inherited close handler.
        /// </summary>
        private void RenderServiceDocuments(RenderTreeBuilder builder)
        {
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", " mt-4 mb-4");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "card shadow");

            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "card-header");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "row");
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "col-sm-6");
            builder.AddContent(52, localizer["bookingDocuments"].Value);
            builder.CloseElement();
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "col-sm-6 text-right");
            builder.OpenElement(56, "a");
            builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, close));
            builder.AddAttribute(58, "class", "btn btn-border");
            builder.AddContent(59, locCommon["close"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "class", "card-body");
            builder.OpenElement(63, "div");
            builder.AddAttribute(64, "class", "row");
            // As in the booking layout, the loader sits beside the content instead of replacing
            // it.
            if (LoaderDocument)
            {
                builder.OpenComponent<Fleet.Shared.Loading>(65);
                builder.CloseComponent();
            }

            // A null list and an empty list both fall through to the no-records message, so the
            // grid and the service name are only rendered when there is data.
            if (ServiceCheckListDocuments != null && ServiceCheckListDocuments.Count() > 0)
            {
                builder.OpenElement(66, "div");
                builder.AddAttribute(67, "class", "mb-3");
                // The service name is shown as a caption above the grid.
                builder.AddContent(68, displayServiceName);
                builder.CloseElement();

                builder.OpenComponent<TelerikGrid<GetCheckListDocumentResponse>>(70);
                builder.AddAttribute(71, "Data", ServiceCheckListDocuments);
                builder.AddAttribute(72, "PageSize", ConstantVariables.PageSize);
                builder.AddAttribute(73, "Sortable", true);
                builder.AddAttribute(74, "Resizable", true);
                builder.AddAttribute(75, "Class", "without-checkbox v-scroll-0");
                // Inside this branch the count is already above zero, so this expression is always
                // true here.
                builder.AddAttribute(76, "Pageable", ServiceCheckListDocuments.Count() > 0);
                builder.AddAttribute(77, "GridColumns", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridColumn>(78);
                    columns.AddAttribute(79, "Title", localizer["UploadedDocument"].Value);
                    columns.AddAttribute(80, "Field", "UploadedDocument");
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(82);
                    columns.AddAttribute(83, "Title", localizer["uploadedon"].Value);
                    columns.AddAttribute(84, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        var document = context as GetCheckListDocumentResponse;
                        cell.AddContent(85, ConvertToDatetime.ConvertUtcToLocalDateInString(document.UploadedOn));
                    }));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(87);
                    columns.AddAttribute(88, "Title", locCommon["action"].Value);
                    // The Field binding only ties the column to a property name; the template
                    // below replaces the cell content with a link.
                    columns.AddAttribute(89, "Field", "finalCheckListDocumentId");
                    columns.AddAttribute(90, "Filterable", false);
                    columns.AddAttribute(91, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        var document = context as GetCheckListDocumentResponse;
                        cell.OpenElement(92, "a");
                        // A null DocumentPath becomes an empty href, so the link is still
                        // rendered. target _blank opens the document in a new tab.
                        cell.AddAttribute(93, "href", document.DocumentPath ?? "");
                        cell.AddAttribute(94, "target", "_blank");
                        cell.AddAttribute(95, "title", localizer["download"].Value);
                        cell.AddAttribute(96, "class", "btn fill-icon fill-green-icon");
                        cell.AddAttribute(97, "id", "hover-tooltip");
                        cell.AddMarkupContent(98, "<i class='bx bx-sm bx-download'></i>");
                        cell.CloseElement();
                    }));
                    columns.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(99, "div");
                builder.AddAttribute(100, "class", "mb-3");
                builder.AddContent(101, locCommon["noRecordFound"].Value);
                builder.CloseElement();
            }

            // These closes end the body row, the card body, the card and the outer margin div, in
            // the reverse order of opening; the header elements were already closed above.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
