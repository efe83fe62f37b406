/*
 * Draws the approve/reject choice for one service row as a Telerik radio group, built by hand on a
 * RenderTreeBuilder. Nothing is drawn when the row's DisableApproveRejectButton is set. The group
 * can be changed only while the booking status is "Awaiting approval" and the summary reports a
 * pending service approval. Otherwise the same options show the current choice with the group
 * disabled.
 */
#nullable disable
using Application.Models;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings
{
    public partial class BookingDetails :
        BookingDetailsBase
    {
        void RenderServiceApproval(RenderTreeBuilder builder, object context)
        {
            // The context must be a ServicesDetails, because model is used below without a null
            // check.
            var model = context as ServicesDetails;
            if (!model.DisableApproveRejectButton)
            {
                // Shared by both branches as the ValueExpression, which Blazor uses to identify
                // the bound field for binding and validation.
                Expression<Func<bool?>> isApprovedExpression = () => model.IsApproved;
                // A null ViewModel, booking model or service summary makes this false, so the
                // read-only group is drawn.
                if (ViewModel?.BookingModel?.StatusCode == "Awaiting approval" && ViewModel.getServiceSummaryModel?.ServiceDetails?.IsServiceApprovalPending == true)
                {
                    // Each option is a KeyValuePair from ServiceApprove: the Key (true or false)
                    // is the stored value and the Value string is the label.
                    builder.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(0);
                    builder.AddAttribute(1, "Data", ServiceApprove);
                    builder.AddAttribute(2, "TextField", "Value");
                    builder.AddAttribute(3, "ValueField", "Key");
                    builder.AddAttribute(4, "LabelPosition", RadioGroupLabelPosition.After);
                    builder.AddAttribute(5, "Layout", RadioGroupLayout.Horizontal);
                    // OnChangeHandler receives the whole row, not the new value.
                    builder.AddAttribute(6, "OnChange", EventCallback.Factory.Create<object>(this, () => OnChangeHandler(model)));
                    builder.AddAttribute(7, "Value", model.IsApproved);
                    // ValueChanged writes the selection back to the row, so a choice persists
                    // across re-renders.
                    builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value =>
                    {
                        model.IsApproved = value;
                    }));
                    builder.AddAttribute(9, "ValueExpression", isApprovedExpression);
                    builder.CloseComponent();
                }
                else
                {
                    // Sequence numbers continue from 10, so the renderer treats this group as a
                    // different frame from the editable one.
                    builder.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(10);
                    builder.AddAttribute(11, "Data", ServiceApprove);
                    builder.AddAttribute(12, "TextField", "Value");
                    builder.AddAttribute(13, "ValueField", "Key");
                    builder.AddAttribute(14, "LabelPosition", RadioGroupLabelPosition.After);
                    builder.AddAttribute(15, "Layout", RadioGroupLayout.Horizontal);
                    builder.AddAttribute(16, "Enabled", false);
                    builder.AddAttribute(17, "Value", model.IsApproved);
                    builder.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value =>
                    {
                        model.IsApproved = value;
                    }));
                    builder.AddAttribute(19, "ValueExpression", isApprovedExpression);
                    builder.CloseComponent();
                }
            }
        }
    }
}
