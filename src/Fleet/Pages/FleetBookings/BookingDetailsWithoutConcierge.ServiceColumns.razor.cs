/*
 * Builds the columns of a Telerik grid that lists the services of a booking, by emitting
 * components straight into a RenderTreeBuilder. It adds a service type column, a price column only
 * when a string setting reads "true", an action column with a read-only approve/reject radio group
 * bound to each row's IsApproved, and a reason column with a disabled textarea holding the
 * comment. A nested template class renders an editable version of the radio group, which writes
 * the chosen value back to the row and then calls the page's change handler.
 */
using Application.Models;
using CoreLibrary;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings
{
    public partial class BookingDetailsWithoutConcierge : BookingDetailsWithoutConciergeBase
    {
        private void BuildServiceColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Title", (string)localizer["servicetype"]);
            builder.AddAttribute(2, "Field", "ServiceName");
            builder.CloseComponent();

            // The null-conditional makes a null setting compare as null, so the column is left
            // out; "TRUE" or "True" include it. Its sequence numbers 3–6 stay reserved either way,
            // so the columns after it keep stable numbers for render diffing.
            if (DisplayFSLPriceToManagerEnabled?.ToLowerInvariant() == "true")
            {
                builder.OpenComponent<GridColumn>(3);
                builder.AddAttribute(4, "Title", (string)localizer["price"]);
                builder.AddAttribute(5, "Field", "Price");
                builder.AddAttribute(6, "Filterable", false);
                builder.CloseComponent();
            }

            builder.OpenComponent<GridColumn>(7);
            builder.AddAttribute(8, "Title", (string)locCommon["action"]);
            builder.AddAttribute(9, "Field", "BookingId");
            builder.AddAttribute(10, "Filterable", false);
            // Each row fragment has its own sequence space, so numbering restarts at 0 inside the
            // template.
            builder.AddAttribute(11, "Template", (RenderFragment<object>)(context => templateBuilder =>
            {
                // Assumes every grid row item is a ServicesDetails; any other type gives a null
                // model here.
                var model = context as ServicesDetails;
                if (!model.DisableApproveRejectButton)
                {
                    templateBuilder.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(0);
                    templateBuilder.AddAttribute(1, "Data", ServiceApprove);
                    templateBuilder.AddAttribute(2, "ValueField", "Key");
                    templateBuilder.AddAttribute(3, "TextField", "Value");
                    templateBuilder.AddAttribute(4, "LabelPosition", RadioGroupLabelPosition.Before);
                    templateBuilder.AddAttribute(5, "Layout", RadioGroupLayout.Vertical);
                    // Shown read-only, so the ValueChanged callback below only runs if the group
                    // is enabled elsewhere.
                    templateBuilder.AddAttribute(6, "Enabled", false);
                    templateBuilder.AddAttribute(7, "Value", model.IsApproved);
                    templateBuilder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => { model.IsApproved = value; }));
                    templateBuilder.AddAttribute(9, "ValueExpression", (Expression<Func<bool?>>)(() => model.IsApproved));
                    templateBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(12);
            builder.AddAttribute(13, "Title", (string)localizer["reason"]);
            builder.AddAttribute(14, "Filterable", false);
            builder.AddAttribute(15, "Template", (RenderFragment<object>)(context => templateBuilder =>
            {
                var service = context as ServicesDetails;
                if (!service.DisableApproveRejectButton)
                {
                    templateBuilder.OpenElement(0, "textarea");
                    templateBuilder.AddAttribute(1, "class", "form-control w-100");
                    // A name-only attribute renders as a boolean attribute, so the comment can be
                    // read but not edited.
                    templateBuilder.AddAttribute(2, "disabled");
                    templateBuilder.AddContent(3, service.ApproveRejectComment);
                    templateBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Page and Context must be set before Render, since Render reads the row model and the
        /// radio data through them.
        /// </summary>
        private class ServiceActionTemplate
        {
            public BookingDetailsWithoutConcierge Page { get; set; }
            public object Context { get; set; }

            public void Render(RenderTreeBuilder builder)
            {
                var model = Context as ServicesDetails;
                if (model.DisableApproveRejectButton)
                    return;
                builder.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(0);
                builder.AddAttribute(1, "Data", Page.ServiceApprove);
                builder.AddAttribute(2, "ValueField", "Key");
                builder.AddAttribute(3, "TextField", "Value");
                builder.AddAttribute(4, "Layout", RadioGroupLayout.Vertical);
                // Runs after the value changes, passing the same row model so the page can act on
                // the new approval state.
                builder.AddAttribute(5, "OnChange", EventCallback.Factory.Create<object>(Page, () => Page.OnChangeHandler(model)));
                builder.AddAttribute(6, "Value", model.IsApproved);
                // Writes the chosen value back to the row, which the next render then shows.
                builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<bool?>(Page, value => model.IsApproved = value));
                builder.CloseComponent();
            }
        }
    }
}
