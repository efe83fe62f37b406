/*
 * Builds the column definitions for two Telerik grids on a booking details page: one for
 * additional work items and one for garage services. Each method writes GridColumn components into
 * the RenderTreeBuilder it is handed. Column titles are looked up through the localizer and
 * locCommon, and a price column is added only when the DisplayFSLPriceToManagerEnabled setting
 * reads "true". In the action column a radio group over ServiceApprove is two-way bound to each
 * row's IsApproved, so a selection changes the row object itself; the reason column shows the
 * row's ApproveRejectComment read-only.
 */
using AntDesign;
using Application.Models;
using Fleet.Constants;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using System;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings
{
    public partial class BookingDetailsDynamic : BookingDetailsDynamicBase
    {
        /// <summary>
        /// Emits the work item grid columns in this order: service, priority, description, optional
        /// price, action, reason; rows are expected to be AdditionalWorkItemDetails.
        /// </summary>
        private void grid(RenderTreeBuilder builder2)
        {
            builder2.OpenComponent(1141, typeof(GridColumn));
            builder2.AddAttribute(1142, "Title", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((IStringLocalizer)localizer)["servicetype"])));
            builder2.AddAttribute(1143, "Field", (object)("Service"));
            builder2.CloseComponent();
            builder2.AddMarkupContent(1144, "\r\n                                                        ");
            builder2.OpenComponent(1145, typeof(GridColumn));
            builder2.AddAttribute(1146, "Title", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((IStringLocalizer)localizer)["servicePriority"])));
            builder2.AddAttribute(1147, "Field", (object)("Priority"));
            builder2.CloseComponent();
            builder2.AddMarkupContent(1148, "\r\n                                                        ");
            builder2.OpenComponent(1149, typeof(GridColumn));
            builder2.AddAttribute(1150, "Title", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((IStringLocalizer)localizer)["serviceDescription"])));
            builder2.AddAttribute(1151, "Field", (object)("Description"));
            builder2.CloseComponent();
            // The null-conditional call makes a missing setting give null, which is not equal to
            // "true", so the price column is left out; "True" or "TRUE" pass after lowering.
            if (DisplayFSLPriceToManagerEnabled?.ToLowerInvariant() == "true")
            {
                builder2.OpenComponent(1152, typeof(GridColumn));
                builder2.AddAttribute(1153, "Title", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((IStringLocalizer)localizer)["price"])));
                builder2.AddAttribute(1154, "Field", (object)("Price"));
                // When the price column is emitted at all, the nullable gridColumnDisplay still
                // controls whether it is shown.
                builder2.AddAttribute(1155, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>(gridColumnDisplay)));
                builder2.CloseComponent();
            }
            builder2.OpenComponent(1156, typeof(GridColumn));
            builder2.AddAttribute(1157, "Title", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((IStringLocalizer)locCommon)["action"])));
            // The template receives the row as object, so each cell casts it back to the row type
            // before reading it.
            builder2.AddAttribute(1158, "Template", (RenderFragment<object>)((context) => (__builder3) =>
            {
                // The cast gives null for any other row type, and the IsApproved reads below
                // depend on it being an AdditionalWorkItemDetails.
                var model = context as AdditionalWorkItemDetails;

                // The options come from ServiceApprove, using its Key and Value members, with
                // labels placed before the buttons in a vertical layout. The callback assigns the
                // chosen nullable bool to model.IsApproved, and the expression lambda names that
                // property as the bound value, so no separate save step sees the choice before it
                // lands on the row.
                __Blazor.Fleet.Pages.FleetBookings.BookingDetailsDynamic.TypeInference.CreateTelerikRadioGroup_13(__builder3, 1159, 1160,
                ServiceApprove, 1161, "Key", 1162, "Value", 1163, Telerik.Blazor.RadioGroupLabelPosition.Before, 1164, Telerik.Blazor.RadioGroupLayout.Vertical, 1165, false, 1166, ((System.Nullable<bool>)(model.IsApproved)), 1167, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<bool>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => model.IsApproved = __value, model.IsApproved)), 1168, () => model.IsApproved);
            }));
            builder2.CloseComponent();
            builder2.AddMarkupContent(1169, "\r\n                                                        ");
            builder2.OpenComponent(1170, typeof(GridColumn));
            builder2.AddAttribute(1171, "Title", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((IStringLocalizer)localizer)["reason"])));
            // Filtering is switched off because this column has no Field to filter on; its content
            // comes only from the template.
            builder2.AddAttribute(1172, "Filterable", (bool)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(false)));
            builder2.AddAttribute(1173, "Template", (RenderFragment<object>)((context) => (__builder3) =>
            {
                var workItem = context as AdditionalWorkItemDetails;
                // The comment is shown in a disabled textarea, so the grid displays
                // ApproveRejectComment but never edits it.
                __builder3.OpenElement(1174, "textarea");
                __builder3.AddAttribute(1175, "class", ("form-control w-100"));
                __builder3.AddAttribute(1176, "disabled");
                __builder3.AddContent(1177, workItem.ApproveRejectComment);
                __builder3.CloseElement();
            }));
            builder2.CloseComponent();
        }

        /// <summary>
        /// Emits the garage service grid columns: service name, optional price, action, reason;
        /// rows are expected to be ServicesDetails, and there are no priority or description
        /// columns here.
        /// </summary>
        private void garageGrid(RenderTreeBuilder builder2)
        {
            builder2.OpenComponent(1240, typeof(GridColumn));
            builder2.AddAttribute(1241, "Title", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((IStringLocalizer)localizer)["servicetype"])));
            builder2.AddAttribute(1242, "Field", (object)("ServiceName"));
            builder2.CloseComponent();
            // Same "true" check as the work item grid, so one setting shows or hides price in both
            // grids.
            if (DisplayFSLPriceToManagerEnabled?.ToLowerInvariant() == "true")
            {
                builder2.OpenComponent(1243, typeof(GridColumn));
                builder2.AddAttribute(1244, "Title", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((IStringLocalizer)localizer)["price"])));
                builder2.AddAttribute(1245, "Field", (object)("Price"));
                builder2.AddAttribute(1246, "Filterable", (bool)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(false)));
                builder2.AddAttribute(1247, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>(gridColumnDisplay)));
                builder2.CloseComponent();
            }
            builder2.OpenComponent(1248, typeof(GridColumn));
            builder2.AddAttribute(1249, "Title", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((IStringLocalizer)locCommon)["action"])));
            // BookingId is set as the column field, but the template below replaces the cell
            // content and filtering on it is disabled.
            builder2.AddAttribute(1250, "Field", (object)("BookingId"));
            builder2.AddAttribute(1251, "Filterable", (bool)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(false)));
            builder2.AddAttribute(1252, "Template", (RenderFragment<object>)((context) => (__builder3) =>
            {
                var model = context as ServicesDetails;

                // Rows with DisableApproveRejectButton set get an empty action cell, so their
                // IsApproved cannot be changed from this grid.
                if (!model.DisableApproveRejectButton)
                {
                    // Same binding as the work item grid: a selection writes straight to the
                    // ServicesDetails row's IsApproved.
                    __Blazor.Fleet.Pages.FleetBookings.BookingDetailsDynamic.TypeInference.CreateTelerikRadioGroup_15(__builder3, 1253, 1254,
                    ServiceApprove, 1255, "Key", 1256, "Value", 1257, Telerik.Blazor.RadioGroupLabelPosition.Before, 1258, Telerik.Blazor.RadioGroupLayout.Vertical, 1259, false, 1260, ((System.Nullable<bool>)(model.IsApproved)), 1261, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<bool>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => model.IsApproved = __value, model.IsApproved)), 1262, () => model.IsApproved);
                }

            }));
            builder2.CloseComponent();
            builder2.AddMarkupContent(1263, "\r\n                                                            ");
            builder2.OpenComponent(1264, typeof(GridColumn));
            builder2.AddAttribute(1265, "Title", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((IStringLocalizer)localizer)["reason"])));
            builder2.AddAttribute(1266, "Filterable", (bool)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(false)));
            builder2.AddAttribute(1267, "Template", (RenderFragment<object>)((context) => (__builder3) =>
            {
                var service = context as ServicesDetails;

                // The same flag also hides the comment, so a row locked against approval shows
                // neither the radio group nor its reason.
                if (!service.DisableApproveRejectButton)
                {
                    __builder3.OpenElement(1268, "textarea");
                    __builder3.AddAttribute(1269, "class", ("form-control w-100"));
                    __builder3.AddAttribute(1270, "disabled");
                    __builder3.AddContent(1271, service.ApproveRejectComment);
                    __builder3.CloseElement();
                }
            }));
            builder2.CloseComponent();
        }
    }
}
