/*
 * Builds a vehicle-detail page by hand in the Blazor render tree: a breadcrumb and heading titled
 * from one localized string, then a Telerik tab strip. The strip has three tabs, and each hosts a
 * child component bound to the route's VehicleId. BuildRenderTree writes the outer markup and
 * passes each tab's content to AddTab, which adds the header template and gives every tab its own
 * region. Only the vehicle-information tab also receives GoBackUrl.
 */
using Fleet.Environments;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;
using TelerikIcon = Telerik.Blazor.Components.Common.Icon.TelerikIcon;

namespace Fleet.Pages.Account
{
    /// <summary>
    /// Both routes bind the first segment to VehicleId; only the second route supplies GoBackUrl
    /// from the URL.
    /// </summary>
    [Route("/vehicledetailstab/{VehicleId}")]
    [Route("/vehicledetailstab/{VehicleId}/{GoBackUrl}")]

    public class VehicleDetailsTab : ComponentBase
    {
        [Parameter]
        public string VehicleId { get; set; }

        [Inject] private IStringLocalizer<Resources.Shared.ResourceNavMenu> locNav { get; set; }
        [Inject] private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }
        [Inject] private IStringLocalizer<Resources.Account.ResourceMainAccount> localizer { get; set; }

        [Inject] private IProductEnvironment ProductEnvironment { get; set; }
        [Parameter]
        public string GoBackUrl { get; set; } = "/vehicles-tab";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The title is looked up once and reused in both the breadcrumb's active item and the
            // heading.
            string title = localizer["vehicleidentification"].Value;

            // Sequence numbers are fixed literals so the renderer can match frames between
            // renders; they must stay constant and in source order, never computed at runtime.
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "pb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class");

            // Breadcrumb trail
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "heading_top_section");
            builder.OpenElement(6, "nav");
            builder.AddAttribute(7, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(8, "aria-label", "breadcrumb");
            builder.OpenElement(9, "ol");
            builder.AddAttribute(10, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(11, "li");
            builder.AddAttribute(12, "class", "breadcrumb-item");
            builder.AddContent(13, locNav["admin"].Value);
            builder.CloseElement();
            builder.OpenElement(14, "li");
            builder.AddAttribute(15, "class", "breadcrumb-item active");
            builder.AddAttribute(16, "aria-current", "page");
            builder.AddContent(17, title);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Page heading with back link
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "row pt-2 align-items-center");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-12");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "heading");
            builder.OpenElement(24, "h3");
            builder.AddAttribute(25, "class", "fw-bold mb-0");
            // Raw markup is inserted as is; the back arrow uses browser history, not GoBackUrl.
            builder.AddMarkupContent(26, "<a href=\"javascript:history.back()\" class=\"text-green mr-2\"><i class=\"bx bxs-left-arrow-circle bx-sm\"></i></a> ");
            builder.AddContent(27, title);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // These close the div and section opened at the top, so the tab strip renders after
            // the section as its sibling.
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<TelerikTabStrip>(28);
            builder.AddAttribute(29, "Class", "new-tabing mt-3");
            // The ChildContent fragment gets its own builder, so its sequence numbers start again
            // independently of the outer ones.
            builder.AddAttribute(30, "ChildContent", (RenderFragment)(tabs =>
            {
                AddTab(tabs, 0, localizer["vehicleinformation"].Value, content =>
                {
                    content.OpenComponent<UpdateVehicleInformation>(0);
                    content.AddAttribute(1, "VehicleId", VehicleId);
                    // If GoBackUrl is null, the information tab receives the vehicles list path
                    // instead.
                    content.AddAttribute(2, "GoBackUrl", GoBackUrl ?? "/vehicles-tab");
                    content.CloseComponent();
                });

                AddTab(tabs, 1, localizer["viewdocument"].Value, content =>
                {
                    content.OpenComponent<UploadVehicleDocuments>(0);
                    content.AddAttribute(1, "VehicleId", VehicleId);
                    content.CloseComponent();
                });

                AddTab(tabs, 2, localizer["bookingHistory"].Value, content =>
                {
                    content.OpenComponent<VehicleBookingHistory>(0);
                    content.AddAttribute(1, "VehicleId", VehicleId);
                    content.CloseComponent();
                });
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps one TabStripTab in a region keyed by sequence, so every tab can reuse the inner
        /// numbers 0 to 2 without clashing with the others. The header shows a parameterless
        /// TelerikIcon followed by the header text in an h6, and the caller's fragment becomes the
        /// tab's Content.
        /// </summary>
        private static void AddTab(RenderTreeBuilder builder, int sequence, string header, RenderFragment content)
        {
            // Callers pass distinct sequences (0, 1, 2), so each tab's region stays stable across
            // renders.
            builder.OpenRegion(sequence);
            builder.OpenComponent<TabStripTab>(0);
            builder.AddAttribute(1, "HeaderTemplate", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenComponent<TelerikIcon>(0);
                headerBuilder.CloseComponent();
                headerBuilder.OpenElement(1, "h6");
                headerBuilder.AddAttribute(2, "class", "font-16");
                headerBuilder.AddContent(3, header);
                headerBuilder.CloseElement();
            }));
            builder.AddAttribute(2, "Content", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
