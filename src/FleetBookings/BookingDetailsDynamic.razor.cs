/*
 * Builds the code-behind for a booking details page: small handlers that forward to members
 * defined elsewhere in the class, and methods that hand-build Telerik grid columns with
 * RenderTreeBuilder. Each Render method emits a fixed run of GridColumn components with localized
 * titles, and some columns get a per-row template that casts the row to AdditionalWorkItemDetails
 * or ServicesDetails. Editable templates bind straight to the row's IsApproved and
 * ApproveRejectComment, so user choices change the grid's data items in place. Read-only variants
 * show the same two values in spans or disabled textareas. The price column's visibility always
 * follows gridColumnDisplay, and in the manager view it also depends on a string flag.
 */
using Application.Models;
using Fleet.Environments;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Transactions;
using Telerik.SvgIcons;

using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Fleet.Pages.FleetBookings
{
    public partial class BookingDetailsDynamic : BookingDetailsDynamicBase
    {
        /// <summary>
        /// locCommon supplies the shared "action" title, and localizer supplies every other title
        /// and label built in this class.
        /// </summary>
        [Inject] IStringLocalizer<Resources.Shared.ResourceNavMenu> locNav { get; set; }
        [Inject] IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }
        [Inject] IStringLocalizer<Resources.Bookings.ResourceMainBookings> localizer { get; set; }
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Writes the value to ERPOrderNumber as given, with no trimming or checks here.
        /// </summary>
        private void SetERPOrderNumber(string value)
        {
            ERPOrderNumber = value;
        }

        /// <summary>
        /// Passes the picked date to GetAppointmentDate unchanged, including null.
        /// </summary>
        private void OnAppointmentDateSelected(DateTime? selectedDate)
        {
            GetAppointmentDate(selectedDate);
        }

        /// <summary>
        /// Tests whether the metadata value is in GaragePics, so metaData must not be null.
        /// </summary>
        private bool IsGaragePicture(MetaDataModel metaData)
        {
            return GaragePics.Contains(metaData.MetadataValue);
        }

        /// <summary>
        /// Returns the ApproveByService task without awaiting it, so the caller sees its completion
        /// and any exception.
        /// </summary>
        private Task OnApproveByServiceClicked()
        {
            return ApproveByService();
        }

        /// <summary>
        /// Editable approval grid for additional work items. The literal sequence numbers let
        /// Blazor match frames between renders, so each must stay fixed and be used for only one
        /// frame.
        /// </summary>
        private void RenderAdditionalWorkApprovalColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(685);
            builder.AddAttribute(686, "Title", localizer["servicetype"].Value);
            builder.AddAttribute(687, "Width", "150px");
            builder.AddAttribute(688, "Field", "Service");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(690);
            builder.AddAttribute(691, "Title", localizer["servicePriority"].Value);
            builder.AddAttribute(692, "Width", "100px");
            builder.AddAttribute(693, "Field", "Priority");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(695);
            builder.AddAttribute(696, "Title", localizer["serviceDescription"].Value);
            builder.AddAttribute(697, "Width", "150px");
            builder.AddAttribute(698, "Field", "Description");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(700);
            builder.AddAttribute(701, "Title", localizer["price"].Value);
            builder.AddAttribute(702, "Width", "150px");
            builder.AddAttribute(703, "Field", "Price");
            // The price column is still declared when gridColumnDisplay is false; only its
            // visibility changes.
            builder.AddAttribute(704, "Visible", gridColumnDisplay);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(706);
            builder.AddAttribute(707, "Title", localizer["AdditionalInfo"].Value);
            builder.AddAttribute(708, "Width", "100px");
            builder.AddAttribute(709, "Field", "AdditionalInfo");
            builder.CloseComponent();

            // Each cell casts its row with "as", so a row that is not AdditionalWorkItemDetails
            // gives null and the member reads below throw.
            RenderFragment<object> actionTemplate = context => templateBuilder =>
            {
                var model = context as AdditionalWorkItemDetails;
                templateBuilder.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(715);
                // ServiceApprove supplies bool/string pairs. Key is the bound value, so a chosen
                // option sets IsApproved to true or false, and null means no option is chosen.
                templateBuilder.AddAttribute(716, "Data", ServiceApprove);
                templateBuilder.AddAttribute(717, "ValueField", "Key");
                templateBuilder.AddAttribute(718, "TextField", "Value");
                templateBuilder.AddAttribute(719, "LabelPosition", RadioGroupLabelPosition.Before);
                templateBuilder.AddAttribute(720, "Layout", RadioGroupLayout.Vertical);
                // The lambda ignores the event argument and passes the row itself to
                // AdditionalOnChangeHandler. ValueChanged on the next lines is what writes the new
                // choice into the row.
                templateBuilder.AddAttribute(721, "OnChange", EventCallback.Factory.Create<object>(this, () => AdditionalOnChangeHandler(model)));
                templateBuilder.AddAttribute(722, "Value", model.IsApproved);
                templateBuilder.AddAttribute(723, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => model.IsApproved = value));
                // ValueExpression names the bound property, as Blazor form components expect next
                // to Value and ValueChanged.
                templateBuilder.AddAttribute(724, "ValueExpression", (Expression<Func<bool?>>)(() => model.IsApproved));
                templateBuilder.CloseComponent();
            };

            builder.OpenComponent<GridColumn>(711);
            builder.AddAttribute(712, "Title", locCommon["action"].Value);
            builder.AddAttribute(713, "Width", "250px");
            builder.AddAttribute(714, "Template", actionTemplate);
            builder.CloseComponent();

            // The reason box is editable only while the row's ApproveRejectEnable is true. Typed
            // text is written back to ApproveRejectComment.
            RenderFragment<object> reasonTemplate = context => templateBuilder =>
            {
                var model = context as AdditionalWorkItemDetails;
                templateBuilder.OpenComponent<TelerikTextArea>(731);
                templateBuilder.AddAttribute(732, "Class", "reason-textbox");
                templateBuilder.AddAttribute(733, "AutoSize", false);
                templateBuilder.AddAttribute(734, "Enabled", model.ApproveRejectEnable);
                templateBuilder.AddAttribute(735, "Placeholder", localizer["reason"].Value);
                templateBuilder.AddAttribute(736, "Value", model.ApproveRejectComment);
                templateBuilder.AddAttribute(737, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.ApproveRejectComment = value));
                templateBuilder.AddAttribute(738, "ValueExpression", (Expression<Func<string>>)(() => model.ApproveRejectComment));
                templateBuilder.CloseComponent();
            };

            builder.OpenComponent<GridColumn>(726);
            builder.AddAttribute(727, "Title", localizer["reason"].Value);
            builder.AddAttribute(728, "Filterable", false);
            builder.AddAttribute(729, "Width", "250px");
            builder.AddAttribute(730, "Template", reasonTemplate);
            builder.CloseComponent();
        }

        /// <summary>
        /// Read-only view of the same additional work items: the columns match the approval grid,
        /// but the decision and reason are shown as text instead of inputs.
        /// </summary>
        private void RenderAdditionalWorkStatusColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(775);
            builder.AddAttribute(776, "Title", localizer["servicetype"].Value);
            builder.AddAttribute(777, "Width", "150px");
            builder.AddAttribute(778, "Field", "Service");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(780);
            builder.AddAttribute(781, "Title", localizer["servicePriority"].Value);
            builder.AddAttribute(782, "Width", "100px");
            builder.AddAttribute(783, "Field", "Priority");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(785);
            builder.AddAttribute(786, "Title", localizer["serviceDescription"].Value);
            builder.AddAttribute(787, "Width", "150px");
            builder.AddAttribute(788, "Field", "Description");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(790);
            builder.AddAttribute(791, "Title", localizer["price"].Value);
            builder.AddAttribute(792, "Width", "100px");
            builder.AddAttribute(793, "Field", "Price");
            builder.AddAttribute(794, "Visible", gridColumnDisplay);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(796);
            builder.AddAttribute(797, "Title", localizer["AdditionalInfo"].Value);
            builder.AddAttribute(798, "Width", "100px");
            builder.AddAttribute(799, "Field", "AdditionalInfo");
            builder.CloseComponent();

            RenderFragment<object> statusTemplate = context => templateBuilder =>
            {
                var item = context as AdditionalWorkItemDetails;
                // Only true shows "approved". Both false and null fall through to "rejected", so
                // an item with no decision yet reads as rejected.
                if (item.IsApproved == true)
                {
                    templateBuilder.OpenElement(805, "span");
                    templateBuilder.AddContent(806, localizer["approved"].Value);
                    templateBuilder.CloseElement();
                    // The return stops the rejected span from being added after the approved one.
                    return;
                }
                templateBuilder.OpenElement(807, "span");
                templateBuilder.AddContent(808, localizer["rejected"].Value);
                templateBuilder.CloseElement();
            };

            builder.OpenComponent<GridColumn>(801);
            builder.AddAttribute(802, "Title", localizer["approvalStatus"].Value);
            builder.AddAttribute(803, "Width", "250px");
            builder.AddAttribute(804, "Template", statusTemplate);
            builder.CloseComponent();

            RenderFragment<object> reasonTemplate = context => templateBuilder =>
            {
                var item = context as AdditionalWorkItemDetails;
                templateBuilder.OpenElement(815, "textarea");
                templateBuilder.AddAttribute(816, "class", "form-control w-100");
                // An attribute added without a value renders as the bare disabled attribute. The
                // comment is added as element content, so it cannot be edited.
                templateBuilder.AddAttribute(817, "disabled");
                templateBuilder.AddContent(818, item.ApproveRejectComment);
                templateBuilder.CloseElement();
            };

            builder.OpenComponent<GridColumn>(810);
            builder.AddAttribute(811, "Title", localizer["reason"].Value);
            builder.AddAttribute(812, "Filterable", false);
            builder.AddAttribute(813, "Width", "250px");
            builder.AddAttribute(814, "Template", reasonTemplate);
            builder.CloseComponent();
        }

        /// <summary>
        /// Columns for ServicesDetails rows. They show the service name and price, a per-row
        /// approve/reject choice, and a reason cell whose form depends on two flags on the row.
        /// </summary>
        private void RenderServiceColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(881);
            builder.AddAttribute(882, "Title", localizer["servicetype"].Value);
            builder.AddAttribute(883, "Field", "ServiceName");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(885);
            builder.AddAttribute(886, "Title", localizer["price"].Value);
            builder.AddAttribute(887, "Field", "Price");
            builder.AddAttribute(888, "Filterable", false);
            builder.AddAttribute(889, "Visible", gridColumnDisplay);
            builder.CloseComponent();

            // The cell content is built by BuildServiceActionTemplate, which returns a fresh
            // fragment for each row.
            RenderFragment<object> actionTemplate = context => BuildServiceActionTemplate(context);

            builder.OpenComponent<GridColumn>(891);
            builder.AddAttribute(892, "Title", locCommon["action"].Value);
            builder.AddAttribute(893, "Width", "250px");
            // The column is tied to BookingId but has filtering turned off. Its cells show the
            // template instead of the field value.
            builder.AddAttribute(894, "Field", "BookingId");
            builder.AddAttribute(895, "Filterable", false);
            builder.AddAttribute(896, "Template", actionTemplate);
            builder.CloseComponent();

            RenderFragment<object> reasonTemplate = context => templateBuilder =>
            {
                var model = context as ServicesDetails;
                // There are three outcomes. If DisableApproveRejectButton is true, the cell stays
                // empty. Otherwise, ApproveRejectEnable true gives an editable TelerikTextArea,
                // and false gives a disabled textarea holding the existing comment.
                if (!model.DisableApproveRejectButton)
                {
                    if (model.ApproveRejectEnable)
                    {
                        templateBuilder.OpenComponent<TelerikTextArea>(932);
                        templateBuilder.AddAttribute(933, "Placeholder", localizer["reason"].Value);
                        templateBuilder.AddAttribute(934, "Value", model.ApproveRejectComment);
                        templateBuilder.AddAttribute(935, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.ApproveRejectComment = value));
                        templateBuilder.AddAttribute(936, "ValueExpression", (Expression<Func<string>>)(() => model.ApproveRejectComment));
                        templateBuilder.CloseComponent();
                        // The return keeps the disabled textarea from also being rendered after
                        // the editable one.
                        return;
                    }
                    templateBuilder.OpenElement(937, "textarea");
                    templateBuilder.AddAttribute(938, "class", "form-control w-100");
                    templateBuilder.AddAttribute(939, "disabled");
                    templateBuilder.AddContent(940, model.ApproveRejectComment);
                    templateBuilder.CloseElement();
                }
            };

            builder.OpenComponent<GridColumn>(928);
            builder.AddAttribute(929, "Title", localizer["reason"].Value);
            builder.AddAttribute(930, "Filterable", false);
            builder.AddAttribute(931, "Template", reasonTemplate);
            builder.CloseComponent();
        }

        /// <summary>
        /// Sequence numbers restart at 0 because this fragment is a separate lambda, and they only
        /// need to stay stable within it. Unlike the additional-work radio groups, this one sets no
        /// OnChange, ValueExpression, label position or layout, so the Telerik defaults apply.
        /// </summary>
        private RenderFragment BuildServiceActionTemplate(object context) => templateBuilder =>
        {
            var model = context as ServicesDetails;
            // Rows whose approve/reject buttons are disabled get an empty action cell, matching
            // the empty reason cell for the same flag.
            if (model.DisableApproveRejectButton) return;
            templateBuilder.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(0);
            templateBuilder.AddAttribute(1, "Data", ServiceApprove);
            templateBuilder.AddAttribute(2, "TextField", "Value");
            templateBuilder.AddAttribute(3, "ValueField", "Key");
            templateBuilder.AddAttribute(4, "Value", model.IsApproved);
            templateBuilder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => model.IsApproved = value));
            templateBuilder.CloseComponent();
        };

        /// <summary>
        /// Manager view of additional work: every control is read-only, and the price column is
        /// added only when a configuration string allows it.
        /// </summary>
        private void RenderManagerAdditionalWorkColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(1044);
            builder.AddAttribute(1045, "Title", localizer["servicetype"].Value);
            builder.AddAttribute(1046, "Field", "Service");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(1048);
            builder.AddAttribute(1049, "Title", localizer["servicePriority"].Value);
            builder.AddAttribute(1050, "Field", "Priority");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(1052);
            builder.AddAttribute(1053, "Title", localizer["serviceDescription"].Value);
            builder.AddAttribute(1054, "Field", "Description");
            builder.CloseComponent();

            // The comparison ignores case: "True" lowers to "true" and adds the column, while
            // "yes" or "1" leave it out. A null flag would throw at ToLowerInvariant. Even when
            // the column is added, gridColumnDisplay can still hide it.
            if (DisplayFSLPriceToManagerEnabled.ToLowerInvariant() == "true")
            {
                // This frame is added conditionally with its own fixed sequence number, so the
                // renderer can insert or drop the column cleanly between renders.
                builder.OpenComponent<GridColumn>(1055);
                builder.AddAttribute(1056, "Title", localizer["price"].Value);
                builder.AddAttribute(1057, "Field", "Price");
                builder.AddAttribute(1058, "Visible", gridColumnDisplay);
                builder.CloseComponent();
            }

            RenderFragment<object> actionTemplate = context => templateBuilder =>
            {
                var model = context as AdditionalWorkItemDetails;
                templateBuilder.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(1062);
                templateBuilder.AddAttribute(1063, "Data", ServiceApprove);
                templateBuilder.AddAttribute(1064, "ValueField", "Key");
                templateBuilder.AddAttribute(1065, "TextField", "Value");
                templateBuilder.AddAttribute(1066, "LabelPosition", RadioGroupLabelPosition.Before);
                templateBuilder.AddAttribute(1067, "Layout", RadioGroupLayout.Vertical);
                // With Enabled false the manager sees the recorded decision but cannot change it.
                // ValueChanged stays attached, but user input will not trigger it.
                templateBuilder.AddAttribute(1068, "Enabled", false);
                templateBuilder.AddAttribute(1069, "Value", model.IsApproved);
                templateBuilder.AddAttribute(1070, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => model.IsApproved = value));
                templateBuilder.AddAttribute(1071, "ValueExpression", (Expression<Func<bool?>>)(() => model.IsApproved));
                templateBuilder.CloseComponent();
            };

            builder.OpenComponent<GridColumn>(1059);
            builder.AddAttribute(1060, "Title", locCommon["action"].Value);
            builder.AddAttribute(1061, "Template", actionTemplate);
            builder.CloseComponent();

            // The reason is always shown read-only here, whatever ApproveRejectEnable holds on the
            // row.
            RenderFragment<object> reasonTemplate = context => templateBuilder =>
            {
                var item = context as AdditionalWorkItemDetails;
                templateBuilder.OpenElement(1077, "textarea");
                templateBuilder.AddAttribute(1078, "class", "form-control w-100");
                templateBuilder.AddAttribute(1079, "disabled");
                templateBuilder.AddContent(1080, item.ApproveRejectComment);
                templateBuilder.CloseElement();
            };

            builder.OpenComponent<GridColumn>(1073);
            builder.AddAttribute(1074, "Title", localizer["reason"].Value);
            builder.AddAttribute(1075, "Filterable", false);
            builder.AddAttribute(1076, "Template", reasonTemplate);
            builder.CloseComponent();
        }
    }
}
