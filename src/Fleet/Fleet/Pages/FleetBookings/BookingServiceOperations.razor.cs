/*
 * Builds a booking's service-operations view as a hand-written render tree, with every value taken
 * from the inherited BookingOperationsPartsAndFluidsResponse. For each booking service flagged as
 * an inspection service it first emits a card holding a two-row table. It then emits three cards,
 * each wrapping a read-only Telerik grid: parts and fluids, additional services, and additional
 * service operations. All headers and column titles come from the bookings localizer.
 */
using Application.Models;
using Fleet.Constants.CommonProperty;
using Fleet.Environments;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings;

[Authorize]
public class BookingServiceOperations : BookingServiceOperationsBase
{
     #region Injecting Services
    [Inject]
    private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }

    /// <summary>
    /// Supplies every header and column title below; each key is looked up at render time, so a
    /// changed culture shows on the next render.
    /// </summary>
    [Inject]
    private IStringLocalizer<Resources.Bookings.ResourceMainBookings> localizer { get; set; }

    [Inject]
    private IProductEnvironment ProductEnvironment { get; set; }
    #endregion

    /// <summary>
    /// Replaces Razor markup entirely. Sequence numbers are fixed literals so the diff can match
    /// frames between renders. The loop reuses the same numbers on each pass, which Blazor accepts
    /// for repeated blocks.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // If the response or its BookingServices list is null, the lifted comparison index < null
        // is false and the loop never runs. Example: Count 3 with only entry 1 flagged gives
        // exactly one inspection card.
        for (int index = 0; index < BookingOperationsPartsAndFluidsResponse?.BookingServices?.Count; index++)
        {
            // Non-inspection services produce no output at all.
            if (!BookingOperationsPartsAndFluidsResponse.BookingServices[index].IsInspectionService)
            {
                continue;
            }

            // Opens four nested elements: card, card-body, table-responsive wrapper and table.
            // They must be closed in reverse order by the four CloseElement calls at the end of
            // the loop body.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-body");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "table-responsive");
            builder.OpenElement(6, "table");
            builder.AddAttribute(7, "class", "table table-bordered");

            // The header row sits directly in the table, with no thead or tbody wrapper.
            builder.OpenElement(8, "tr");
            builder.OpenElement(9, "th");
            builder.AddContent(10, localizer["inspectionService"].Value);
            builder.CloseElement();
            // Whitespace markup only mirrors the source formatting of the template and carries no
            // data.
            builder.AddMarkupContent(11, "\r\n                            ");
            builder.OpenElement(12, "th");
            builder.AddContent(13, localizer["labourTimeinHours"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(14, "\r\n                        ");

            builder.OpenElement(15, "tr");
            builder.OpenElement(16, "td");
            // Reads the response-level InspectionService rather than the indexed BookingServices
            // entry, so every inspection card shows the same name. A null anywhere in the chain
            // renders an empty cell.
            builder.AddContent(17, BookingOperationsPartsAndFluidsResponse?.InspectionService?.ServiceName);
            builder.CloseElement();
            builder.AddMarkupContent(18, "\r\n                            ");
            builder.OpenElement(19, "td");
            // The cast to object selects the object overload of AddContent for a possibly null
            // labour time. Null renders nothing.
            builder.AddContent(20, (object)BookingOperationsPartsAndFluidsResponse?.InspectionService?.LabourTime);
            builder.CloseElement();
            builder.CloseElement();

            // Closes, in order, the table, the responsive wrapper, the card-body and the card
            // opened at the top of the loop body.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // From here the response is dereferenced without a null check, so it must be non-null at
        // render time. This holds even though the loop above tolerated null.
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "card mb-3");
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "card-body");
        var partsAndFluids = BookingOperationsPartsAndFluidsResponse.ServicePartsAndFluids;
        builder.OpenComponent<TelerikGrid<PartsAndFluids>>(25);
        builder.AddAttribute(26, "Data", partsAndFluids);
        // All three grids share the same page size constant.
        builder.AddAttribute(27, "PageSize", ConstantVariables.PageSize);
        builder.AddAttribute(28, "Sortable", true);
        builder.AddAttribute(29, "Reorderable", false);
        // The pager is shown only when the list has at least one row. A null or empty list still
        // renders the grid, just without paging.
        builder.AddAttribute(30, "Pageable", partsAndFluids != null && partsAndFluids.Count > 0);
        // Column definitions are passed as a RenderFragment with their own builder. Each Field
        // string must match a property name on PartsAndFluids, or that column cannot bind.
        builder.AddAttribute(31, "GridColumns", (RenderFragment)(columns =>
        {
            columns.OpenComponent<GridColumn>(32);
            columns.AddAttribute(33, "Title", localizer["partsandfluids"].Value);
            columns.AddAttribute(34, "Field", "PartName");
            columns.AddAttribute(35, "Editable", false);
            // Locked keeps this first column fixed while the other columns scroll horizontally.
            columns.AddAttribute(36, "Locked", true);
            columns.AddAttribute(37, "Width", "300px");
            columns.CloseComponent();
            columns.AddMarkupContent(38, "\r\n                ");
            columns.OpenComponent<GridColumn>(39);
            columns.AddAttribute(40, "Title", localizer["partno"].Value);
            columns.AddAttribute(41, "Field", "PartNo");
            columns.AddAttribute(42, "Editable", false);
            columns.AddAttribute(43, "Width", "200px");
            columns.CloseComponent();
            columns.AddMarkupContent(44, "\r\n                ");
            columns.OpenComponent<GridColumn>(45);
            columns.AddAttribute(46, "Title", localizer["unit"].Value);
            columns.AddAttribute(47, "Field", "Unit");
            columns.AddAttribute(48, "Editable", false);
            columns.AddAttribute(49, "Width", "100px");
            columns.CloseComponent();
            columns.AddMarkupContent(50, "\r\n                ");
            columns.OpenComponent<GridColumn>(51);
            columns.AddAttribute(52, "Title", localizer["unitdescription"].Value);
            columns.AddAttribute(53, "Field", "UnitDescription");
            columns.AddAttribute(54, "Editable", false);
            columns.AddAttribute(55, "Width", "200px");
            columns.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        // The newline separates the cards in the output markup.
        builder.AddMarkupContent(56, "\r\n");

        builder.OpenElement(57, "div");
        builder.AddAttribute(58, "class", "card mb-3");
        builder.OpenElement(59, "div");
        builder.AddAttribute(60, "class", "card-body");
        // Rows come from AdditionalServices and are typed as ServiceOperation. This grid is
        // configured the same way as the parts grid, apart from its columns.
        var additionalServices = BookingOperationsPartsAndFluidsResponse.AdditionalServices;
        builder.OpenComponent<TelerikGrid<ServiceOperation>>(61);
        builder.AddAttribute(62, "Data", additionalServices);
        builder.AddAttribute(63, "PageSize", ConstantVariables.PageSize);
        builder.AddAttribute(64, "Sortable", true);
        builder.AddAttribute(65, "Reorderable", false);
        builder.AddAttribute(66, "Pageable", additionalServices != null && additionalServices.Count > 0);
        builder.AddAttribute(67, "GridColumns", (RenderFragment)(columns =>
        {
            columns.OpenComponent<GridColumn>(68);
            columns.AddAttribute(69, "Title", localizer["additional-ser-ope"].Value);
            columns.AddAttribute(70, "Field", "Description");
            columns.AddAttribute(71, "Locked", true);
            columns.AddAttribute(72, "Editable", false);
            columns.AddAttribute(73, "Width", "400px");
            columns.CloseComponent();
            columns.AddMarkupContent(74, "\r\n                ");
            columns.OpenComponent<GridColumn>(75);
            // Reuses the same labour-time header key as the inspection table, so both labels
            // change together.
            columns.AddAttribute(76, "Title", localizer["labourTimeinHours"].Value);
            columns.AddAttribute(77, "Field", "LabourTime");
            columns.AddAttribute(78, "Editable", false);
            columns.AddAttribute(79, "Width", "200px");
            columns.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(80, "\r\n");

        builder.OpenElement(81, "div");
        builder.AddAttribute(82, "class", "card mb-3");
        builder.OpenElement(83, "div");
        builder.AddAttribute(84, "class", "card-body");
        // The third grid lists AdditionalServiceOperations. Its Description column uses a
        // different title key from the second grid's Description column.
        var additionalServiceOperations = BookingOperationsPartsAndFluidsResponse.AdditionalServiceOperations;
        builder.OpenComponent<TelerikGrid<AdditionalServiceOperations>>(85);
        builder.AddAttribute(86, "Data", additionalServiceOperations);
        builder.AddAttribute(87, "PageSize", ConstantVariables.PageSize);
        builder.AddAttribute(88, "Sortable", true);
        builder.AddAttribute(89, "Reorderable", false);
        builder.AddAttribute(90, "Pageable", additionalServiceOperations != null && additionalServiceOperations.Count > 0);
        builder.AddAttribute(91, "GridColumns", (RenderFragment)(columns =>
        {
            columns.OpenComponent<GridColumn>(92);
            columns.AddAttribute(93, "Title", localizer["additionalserviceparts"].Value);
            columns.AddAttribute(94, "Field", "Description");
            columns.AddAttribute(95, "Editable", false);
            columns.AddAttribute(96, "Locked", true);
            columns.AddAttribute(97, "Width", "300px");
            columns.CloseComponent();
            columns.AddMarkupContent(98, "\r\n                ");
            columns.OpenComponent<GridColumn>(99);
            columns.AddAttribute(100, "Title", localizer["partname"].Value);
            columns.AddAttribute(101, "Field", "PartName");
            columns.AddAttribute(102, "Editable", false);
            columns.AddAttribute(103, "Width", "300px");
            columns.CloseComponent();
            columns.AddMarkupContent(104, "\r\n                ");
            columns.OpenComponent<GridColumn>(105);
            columns.AddAttribute(106, "Title", localizer["partno"].Value);
            columns.AddAttribute(107, "Field", "PartNo");
            columns.AddAttribute(108, "Editable", false);
            columns.AddAttribute(109, "Width", "200px");
            columns.CloseComponent();
            columns.AddMarkupContent(110, "\r\n                ");
            columns.OpenComponent<GridColumn>(111);
            columns.AddAttribute(112, "Title", localizer["unit"].Value);
            columns.AddAttribute(113, "Field", "Unit");
            columns.AddAttribute(114, "Editable", false);
            columns.AddAttribute(115, "Width", "100px");
            columns.CloseComponent();
            columns.AddMarkupContent(116, "\r\n                ");
            columns.OpenComponent<GridColumn>(117);
            columns.AddAttribute(118, "Title", localizer["unitdescription"].Value);
            columns.AddAttribute(119, "Field", "UnitDescription");
            columns.AddAttribute(120, "Editable", false);
            columns.AddAttribute(121, "Width", "200px");
            columns.CloseComponent();
            columns.AddMarkupContent(122, "\r\n                ");
            columns.OpenComponent<GridColumn>(123);
            // Price is bound without a format string, so the value shows in the grid's default
            // formatting.
            columns.AddAttribute(124, "Title", localizer["priceperItemexclTax"].Value);
            columns.AddAttribute(125, "Field", "Price");
            columns.AddAttribute(126, "Editable", false);
            columns.AddAttribute(127, "Width", "200px");
            columns.CloseComponent();
        }));
        // Closes the grid component and then its card-body and card. Unlike the earlier cards, no
        // separating markup follows this one.
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }
}
