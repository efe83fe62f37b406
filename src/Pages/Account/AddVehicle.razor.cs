/*
 * Renders a page that looks up candidate vehicle entries from two required text fields and a
 * registration date, then shows the matches in a paged grid. The render tree is built by hand, so
 * every frame carries an explicit sequence number. The form is two-way bound to
 * VehicleIdentificationQuery. A valid submit calls Search, and the clear button calls Clear.
 * Inherited state decides what appears: Loader, ViewCarIdentification, GetCarIdentification and
 * several CSS display strings. Each grid row's button passes that row to ViewCarDetails, and a
 * separate button calls ShowVehicleList. All of these members come from AddVehicleBase.
 */
using System;
using System.Linq.Expressions;
using Application.Models;
using Fleet.Environments;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Resources.Shared;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    /// <summary>
    /// Two routes reach the same component. Blazor binds the {NewId} segment to a component
    /// parameter named NewId. That parameter is not declared in this class, so it must be
    /// inherited. Under the bare route it keeps its default value.
    /// </summary>
    [Route("/addFleetVehicle/{NewId}")]
    [Route("/addFleetVehicle")]
    public class AddVehicle : AddVehicleBase
    {
        #region "Dependency Injection"
        /// <summary>
        /// Each injected property is nullable and is read through ?. at every use. If a localizer
        /// is null, AddContent or AddAttribute receives null, so labels and titles come out empty
        /// instead of throwing.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceNavMenu>? locNav { get; set; }
        [Inject]
        private IStringLocalizer<ResourceCommon>? locCommon { get; set; }
        [Inject]
        private IStringLocalizer<ResourceMainAccount>? localizer { get; set; }
        [Inject]
        private IProductEnvironment? ProductEnvironment { get; set; }
        #endregion

        /// <summary>
        /// The sequence numbers run from 0 to 227 and are unique and fixed for each source
        /// position. Blazor's diff pairs old and new frames by these numbers, so they must stay
        /// constant between renders. Frames built inside the nested RenderFragment lambdas carry on
        /// the same numbering, though each fragment is diffed separately. If you insert a frame,
        /// give it an unused number rather than renumbering the ones around it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikNotification>(0);
            builder.AddAttribute(1, "Class", "demo-notification");
            builder.AddAttribute(2, "HorizontalPosition", NotificationHorizontalPosition.Center);
            builder.AddAttribute(3, "VerticalPosition", NotificationVerticalPosition.Middle);
            // The reference capture stores the rendered notification in NotificationComponent.
            // That assignment happens only after this render is applied. Until then the field
            // holds whatever it had before, so anything that shows notifications must run after
            // the first render, for example in an event handler.
            builder.AddComponentReferenceCapture(4, value => NotificationComponent = (TelerikNotification)value);
            builder.CloseComponent();

            // The tooltip attaches to every element matching "#hover-tooltip". The search and
            // clear buttons below both set that id and a title attribute.
            builder.OpenComponent<TelerikTooltip>(5);
            builder.AddAttribute(6, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(7, "ShowOn", TooltipShowEvent.Hover);
            builder.AddAttribute(8, "Position", TooltipPosition.Top);
            builder.CloseComponent();

            // This section holds only the breadcrumb and the heading row. The section is closed
            // again right after the close link, before the identification card starts.
            builder.OpenElement(9, "section");
            builder.AddAttribute(10, "class", "pb-2");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "heading_top_section");
            builder.OpenElement(15, "nav");
            builder.AddAttribute(16, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(17, "aria-label", "breadcrumb");
            builder.OpenElement(18, "ol");
            builder.AddAttribute(19, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(20, "li");
            builder.AddAttribute(21, "class", "breadcrumb-item");
            // The breadcrumb has two entries from two different localizers: the navigation
            // resource for the parent item and the account resource for the current page.
            builder.AddContent(22, locNav?["admin"].Value);
            builder.CloseElement();
            builder.OpenElement(23, "li");
            builder.AddAttribute(24, "class", "breadcrumb-item active");
            builder.AddAttribute(25, "aria-current", "page");
            builder.AddContent(26, localizer?["managevehicles"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "row pt-2 align-items-center");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "col-lg-7");
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "heading");
            builder.OpenElement(33, "h3");
            builder.AddAttribute(34, "class", "fw-bold mb-0");
            // AddMarkupContent emits this literal as raw HTML without encoding. That works here
            // because the string is a fixed back-arrow link, and only the localized title after it
            // goes through AddContent.
            builder.AddMarkupContent(35, "<a href=\"/vehicles-tab\" class=\"text-green mr-2\"><i class=\"bx bxs-left-arrow-circle bx-sm\"></i></a> ");
            builder.AddContent(36, localizer?["importVehicle"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "col-lg-5 text-right");
            builder.OpenElement(39, "a");
            builder.AddAttribute(40, "href", "/vehicles-tab");
            builder.AddAttribute(41, "class", "btn btn-border");
            builder.AddContent(42, locCommon?["close"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // This outer div wraps both the identification card and the whole results area. The
            // results are closed inside it at the very end of the method. Setting
            // displayIdentifyVehicle to "none" gives "display:none", which hides the form and the
            // results together. They stay in the render tree, so component state survives being
            // hidden.
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "relative");
            builder.AddAttribute(45, "style", "display:" + displayIdentifyVehicle);
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "card shadow");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "card-header");
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "row");
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "col-12  d-flex justify-content-center flex-column");
            builder.OpenElement(54, "h6");
            builder.AddAttribute(55, "class", " mb-0");
            builder.AddContent(56, localizer?["Identifyyourvehicle"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "card-body");
            // While Loader is true, the EditForm is replaced by SmallLoading and drops out of the
            // tree, which discards its EditContext and any validation messages. The typed values
            // live on VehicleIdentificationQuery, not in the form, so they reappear when Loader
            // turns false and a fresh form is built around the same object.
            if (Loader)
            {
                builder.OpenComponent<SmallLoading>(59);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<EditForm>(60);
                // EditForm builds its EditContext from Model. If VehicleIdentificationQuery is
                // replaced by a new instance, the form starts a new context with clean validation
                // state. Search runs only once the validator reports no errors, and passing this
                // as receiver makes the page re-render after the handler finishes.
                builder.AddAttribute(61, "Model", VehicleIdentificationQuery);
                builder.AddAttribute(62, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Search));
                // ChildContent takes the form's EditContext as context, but the fields below bind
                // directly to VehicleIdentificationQuery and do not use it.
                builder.AddAttribute(63, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                {
                    // DataAnnotationsValidator checks the attributes declared on the model's
                    // properties. Whether each field is required, beyond the red asterisks,
                    // depends on that model and not on this markup.
                    formBuilder.OpenComponent<DataAnnotationsValidator>(64);
                    formBuilder.CloseComponent();
                    formBuilder.OpenElement(65, "div");
                    formBuilder.AddAttribute(66, "class", "row");

                    formBuilder.OpenElement(67, "div");
                    formBuilder.AddAttribute(68, "class", "col-lg-3 col-sm-6 mb-3");
                    formBuilder.OpenElement(69, "label");
                    formBuilder.AddContent(70, localizer?["hsn"].Value);
                    formBuilder.AddContent(71, " ");
                    formBuilder.AddMarkupContent(72, "<span class=\"form-label text-danger\"> * </span>");
                    formBuilder.CloseElement();
                    formBuilder.OpenComponent<TelerikTextBox>(73);
                    formBuilder.AddAttribute(74, "Placeholder", localizer?["hsn"].Value);
                    formBuilder.AddAttribute(75, "Class", "form-control");
                    // Value, ValueChanged and ValueExpression together do the work of @bind-Value.
                    // The callback writes each edit back to KbaField21. The expression names the
                    // field so that the input and the ValidationMessage below resolve the same
                    // FieldIdentifier in the EditContext.
                    formBuilder.AddAttribute(76, "Value", VehicleIdentificationQuery.KbaField21);
                    formBuilder.AddAttribute(77, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { VehicleIdentificationQuery.KbaField21 = value; }));
                    formBuilder.AddAttribute(78, "ValueExpression", (Expression<Func<string>>)(() => VehicleIdentificationQuery.KbaField21));
                    formBuilder.CloseComponent();
                    formBuilder.OpenComponent<ValidationMessage<string>>(79);
                    formBuilder.AddAttribute(80, "For", (Expression<Func<string>>)(() => VehicleIdentificationQuery.KbaField21));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(81, "div");
                    formBuilder.AddAttribute(82, "class", "col-lg-3 col-sm-6 mb-3");
                    formBuilder.OpenElement(83, "label");
                    formBuilder.AddContent(84, localizer?["tsn"].Value);
                    formBuilder.AddContent(85, " ");
                    formBuilder.AddMarkupContent(86, "<span class=\"form-label text-danger\"> * </span>");
                    formBuilder.CloseElement();
                    formBuilder.OpenComponent<TelerikTextBox>(87);
                    formBuilder.AddAttribute(88, "Placeholder", localizer?["tsn"].Value);
                    formBuilder.AddAttribute(89, "Class", "form-control");
                    // This field mirrors the first one but binds to KbaField22. Keep its Value,
                    // ValueChanged, ValueExpression and For all pointing at the same property, or
                    // validation messages will attach to the wrong field.
                    formBuilder.AddAttribute(90, "Value", VehicleIdentificationQuery.KbaField22);
                    formBuilder.AddAttribute(91, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { VehicleIdentificationQuery.KbaField22 = value; }));
                    formBuilder.AddAttribute(92, "ValueExpression", (Expression<Func<string>>)(() => VehicleIdentificationQuery.KbaField22));
                    formBuilder.CloseComponent();
                    formBuilder.OpenComponent<ValidationMessage<string>>(93);
                    formBuilder.AddAttribute(94, "For", (Expression<Func<string>>)(() => VehicleIdentificationQuery.KbaField22));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(95, "div");
                    formBuilder.AddAttribute(96, "class", "col-xxl-3 col-lg-4 col-sm-6 mb-3");
                    formBuilder.OpenElement(97, "label");
                    formBuilder.AddContent(98, localizer?["regdate"].Value);
                    formBuilder.AddContent(99, " ");
                    formBuilder.AddMarkupContent(100, "<span class=\"form-label text-danger\"> * </span>");
                    formBuilder.CloseElement();
                    // The date picker is typed DateTime? so that an unset date stays null instead
                    // of a default date. Clearing the picker writes null back to RegDate through
                    // ValueChanged.
                    formBuilder.OpenComponent<TelerikDatePicker<DateTime?>>(101);
                    formBuilder.AddAttribute(102, "CssClass", "form-control ");
                    // Format shows the chosen date as two-digit day, two-digit month and
                    // four-digit year, separated by dashes. DateFormat is taken from a localized
                    // resource value, so its text can differ by culture.
                    formBuilder.AddAttribute(103, "Format", "dd-MM-yyyy");
                    formBuilder.AddAttribute(104, "DateFormat", locCommon?["dd-MM-yyyy"].Value);
                    // Max is re-read from the local clock on every render and truncated to
                    // midnight, so today is the latest date that can be picked. If the page stays
                    // open past midnight, the limit moves forward at the next render.
                    formBuilder.AddAttribute(105, "Max", DateTime.Now.Date);
                    formBuilder.AddAttribute(106, "Id", "RegDate");
                    formBuilder.AddAttribute(107, "Value", VehicleIdentificationQuery.RegDate);
                    formBuilder.AddAttribute(108, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => { VehicleIdentificationQuery.RegDate = value; }));
                    formBuilder.AddAttribute(109, "ValueExpression", (Expression<Func<DateTime?>>)(() => VehicleIdentificationQuery.RegDate));
                    formBuilder.CloseComponent();
                    formBuilder.OpenComponent<ValidationMessage<DateTime?>>(110);
                    formBuilder.AddAttribute(111, "For", (Expression<Func<DateTime?>>)(() => VehicleIdentificationQuery.RegDate));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(112, "div");
                    formBuilder.AddAttribute(113, "class", "col-lg-2 col-sm-6 pb-3 text-right text-sm-left");
                    formBuilder.AddMarkupContent(114, "<label class=\"d-none d-sm-block\">&nbsp;</label>");
                    // A type "submit" button inside the EditForm starts the form's submit. That
                    // runs validation first and reaches Search only when it passes.
                    formBuilder.OpenElement(115, "button");
                    formBuilder.AddAttribute(116, "type", "submit");
                    formBuilder.AddAttribute(117, "class", "btn btn-default mb-4 ml-0 p-2");
                    formBuilder.AddAttribute(118, "title", locCommon?["search"].Value);
                    formBuilder.AddAttribute(119, "id", "hover-tooltip");
                    formBuilder.AddMarkupContent(120, "<i class=\"bx bx-search d-flex\"></i>");
                    formBuilder.CloseElement();
                    formBuilder.AddMarkupContent(121, " ");
                    // A type "button" button does not submit the form. It runs Clear directly with
                    // the click's MouseEventArgs and bypasses validation.
                    formBuilder.OpenElement(122, "button");
                    formBuilder.AddAttribute(123, "type", "button");
                    formBuilder.AddAttribute(124, "class", "btn btn-border mb-4 ml-0 ml-sm-1 p-2");
                    formBuilder.AddAttribute(125, "title", locCommon?["clear"].Value);
                    formBuilder.AddAttribute(126, "id", "hover-tooltip");
                    formBuilder.AddAttribute(127, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clear));
                    formBuilder.AddMarkupContent(128, "<i class=\"bx bx-x d-flex\"></i>");
                    formBuilder.CloseElement();
                    formBuilder.CloseElement();

                    formBuilder.CloseElement();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();

            // The results area exists only while ViewCarIdentification is true. At that point
            // GetCarIdentification and its CarIdentificationDetails must already be set, because
            // Count is read without a null check. A count of zero leads to the not-found card
            // instead of the grid.
            if (ViewCarIdentification)
            {
                if (GetCarIdentification.CarIdentificationDetails.Count > 0)
                {
                    builder.OpenElement(129, "div");
                    builder.AddAttribute(130, "class", "card shadow mt-4 border-0");
                    // The grid card can be hidden through displayVehicles while staying in the
                    // tree. That keeps the grid's current page and column layout when it is shown
                    // again.
                    builder.AddAttribute(131, "style", "display:" + displayVehicles);
                    builder.OpenElement(132, "div");
                    builder.AddAttribute(133, "class", "");
                    builder.OpenElement(134, "div");
                    builder.AddAttribute(135, "class", "table table-responsive tbl-custom-responsive");
                    builder.OpenComponent<TelerikGrid<CarIdentificationDetail>>(136);
                    // The grid pages the in-memory list itself using the shared PageSize constant.
                    // For example, 25 matches with a page size of 10 give three pages of 10, 10
                    // and 5 rows.
                    builder.AddAttribute(137, "Data", GetCarIdentification.CarIdentificationDetails);
                    builder.AddAttribute(138, "PageSize", Constants.CommonProperty.ConstantVariables.PageSize);
                    builder.AddAttribute(139, "Pageable", true);
                    builder.AddAttribute(140, "Resizable", true);
                    builder.AddAttribute(141, "Reorderable", true);
                    builder.AddAttribute(142, "GridColumns", (RenderFragment)(columnsBuilder =>
                    {
                        // Each column's Field string must equal a property name on
                        // CarIdentificationDetail, because the grid looks values up by that name.
                        // Renaming a model property without updating the matching string breaks
                        // that column.
                        columnsBuilder.OpenComponent<GridColumn>(143);
                        columnsBuilder.AddAttribute(144, "Title", localizer?["make"].Value);
                        columnsBuilder.AddAttribute(145, "Field", "Make");
                        columnsBuilder.AddAttribute(146, "Editable", false);
                        columnsBuilder.AddAttribute(147, "Width", "80px");
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(148);
                        columnsBuilder.AddAttribute(149, "Title", localizer?["model"].Value);
                        columnsBuilder.AddAttribute(150, "Field", "ModelRange");
                        columnsBuilder.AddAttribute(151, "Editable", false);
                        columnsBuilder.AddAttribute(152, "Width", "100px");
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(153);
                        columnsBuilder.AddAttribute(154, "Title", localizer?["variantHeader"].Value);
                        columnsBuilder.AddAttribute(155, "Field", "Type");
                        columnsBuilder.AddAttribute(156, "Editable", false);
                        columnsBuilder.AddAttribute(157, "Width", "250px");
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(158);
                        columnsBuilder.AddAttribute(159, "Title", localizer?["Trimline"].Value);
                        columnsBuilder.AddAttribute(160, "Field", "TrimLevel");
                        columnsBuilder.AddAttribute(161, "Editable", false);
                        columnsBuilder.AddAttribute(162, "Width", "130px");
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(163);
                        columnsBuilder.AddAttribute(164, "Title", localizer?["start"].Value);
                        columnsBuilder.AddAttribute(165, "Field", "Start");
                        columnsBuilder.AddAttribute(166, "Editable", false);
                        columnsBuilder.AddAttribute(167, "Width", "100px");
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(168);
                        columnsBuilder.AddAttribute(169, "Title", localizer?["end"].Value);
                        columnsBuilder.AddAttribute(170, "Field", "End");
                        columnsBuilder.AddAttribute(171, "Editable", false);
                        columnsBuilder.AddAttribute(172, "Width", "100px");
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(173);
                        columnsBuilder.AddAttribute(174, "Title", localizer?["power"].Value);
                        columnsBuilder.AddAttribute(175, "Field", "Kw");
                        columnsBuilder.AddAttribute(176, "Editable", false);
                        columnsBuilder.AddAttribute(177, "Width", "100px");
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(178);
                        columnsBuilder.AddAttribute(179, "Title", localizer?["fuel"].Value);
                        columnsBuilder.AddAttribute(180, "Field", "Fuel");
                        columnsBuilder.AddAttribute(181, "Editable", false);
                        columnsBuilder.AddAttribute(182, "Width", "80px");
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(183);
                        columnsBuilder.AddAttribute(184, "Title", localizer?["Transmission"].Value);
                        columnsBuilder.AddAttribute(185, "Field", "Trans");
                        columnsBuilder.AddAttribute(186, "Editable", false);
                        columnsBuilder.AddAttribute(187, "Width", "120px");
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(188);
                        columnsBuilder.AddAttribute(189, "Field", "Id");
                        columnsBuilder.AddAttribute(190, "Title", locCommon?["action"].Value);
                        columnsBuilder.AddAttribute(191, "Width", "130px");
                        // The Template replaces the default cell for the Id column. The grid
                        // passes the row as object, and the as cast yields null for anything that
                        // is not a CarIdentificationDetail. Each lambda captures its own model, so
                        // every row's button sends its own row to ViewCarDetails.
                        columnsBuilder.AddAttribute(192, "Template", (RenderFragment<object>)(context => templateBuilder =>
                        {
                            var model = context as CarIdentificationDetail;
                            templateBuilder.OpenElement(193, "button");
                            templateBuilder.AddAttribute(194, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewCarDetails(model)));
                            templateBuilder.AddAttribute(195, "class", "btn btn-border select");
                            templateBuilder.AddContent(196, locCommon?["selectText"].Value);
                            templateBuilder.CloseElement();
                        }));
                        columnsBuilder.CloseComponent();
                    }));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    // Below the grid, a note with a mailto link to HotLineEmail is shown or hidden
                    // through displayMsgForNullNatcode. The trailing period is rendered inside the
                    // anchor, right after the address.
                    builder.OpenElement(197, "div");
                    builder.AddAttribute(198, "class", "relative");
                    builder.AddAttribute(199, "style", "display:" + displayMsgForNullNatcode);
                    builder.OpenElement(200, "div");
                    builder.OpenElement(201, "span");
                    builder.AddAttribute(202, "class", "p-2 bg-light d-block");
                    builder.AddContent(203, localizer?["NatcodeNullMsg1"].Value);
                    builder.AddContent(204, " ");
                    builder.OpenElement(205, "a");
                    builder.AddAttribute(206, "href", "mailto:" + HotLineEmail);
                    builder.AddContent(207, HotLineEmail);
                    builder.AddContent(208, ".");
                    builder.CloseElement();
                    builder.AddContent(209, "  ");
                    builder.AddContent(210, localizer?["NatcodeNullMsg2"].Value);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.OpenElement(211, "button");
                    // This button is outside the note's inner div but inside the same
                    // display-controlled wrapper, so it is hidden whenever the note is hidden.
                    builder.AddAttribute(212, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowVehicleList()));
                    builder.AddAttribute(213, "class", "blue-color d-block d-sm-inline-block");
                    builder.AddContent(214, localizer?["goToVehicleList"].Value);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    // The not-found card is used only when the search returned an empty list. It
                    // is still subject to NoRecordFound as a CSS display value, so an empty result
                    // may render nothing visible if that value is "none".
                    builder.OpenElement(215, "div");
                    builder.AddAttribute(216, "class", "card shadow");
                    builder.AddAttribute(217, "style", "display:" + NoRecordFound);
                    builder.OpenElement(218, "div");
                    builder.AddAttribute(219, "class", "card-body");
                    builder.OpenElement(220, "span");
                    builder.AddAttribute(221, "class", "p-2 bg-light d-block");
                    builder.AddContent(222, localizer?["VehicleNotFoundMsg"].Value);
                    builder.AddContent(223, " ");
                    builder.OpenElement(224, "a");
                    builder.AddAttribute(225, "href", "mailto:" + HotLineEmail);
                    builder.AddContent(226, HotLineEmail);
                    builder.AddContent(227, ".");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            // This closes the "relative" wrapper opened before the identification card. That is
            // why the results branches above nest inside it and follow its display setting.
            builder.CloseElement();
        }
    }
}
