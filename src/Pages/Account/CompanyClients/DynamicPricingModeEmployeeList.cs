/*
 * Renders an employee administration page as a hand-built Blazor render tree: a filter card, a
 * paged Telerik grid of employees, and an edit panel, with page state on ViewModel and handlers on
 * the base class. BuildRenderTree emits both the list panel and the edit panel on every render,
 * and lets the ViewModel's display strings decide through CSS which one is visible. Filter inputs
 * write straight into ViewModel.GetClientEmployeesQueryRequest. The search, clear and key-press
 * handlers and the grid's OnRead handler are all supplied by the base class. Each helper renders
 * inside its own region so its sequence numbers can restart at zero without clashing.
 */
using System;
using System.Linq.Expressions;
using Application.Models;
using Fleet.Helper;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CompanyClients
{
    /// <summary>
    /// Registers the component as a routable page at this path; the class has no markup file, so
    /// every element is emitted by BuildRenderTree and its helpers.
    /// </summary>
    [Route("/dynamic-pricing-mode-employee-list")]
    public class DynamicPricingModeEmployeeList : DynamicPricingModeEmployeeListBase
    {
        /// <summary>
        /// Navigation localizer; here it supplies only the "admin" breadcrumb entry.
        /// </summary>
        [Inject]
        private IStringLocalizer<Fleet.Resources.Shared.ResourceNavMenu> locNav { get; set; }

        [Inject]
        private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }

        /// <summary>
        /// Account-area localizer supplying most captions on this page, including filter labels and
        /// grid column titles.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resources.Account.ResourceMainAccount> localizer { get; set; }

        [Inject]
        private Fleet.Environments.IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Placement for the single TelerikTooltip below, which shows titles underneath the hovered
        /// element.
        /// </summary>
        TooltipPosition position = TooltipPosition.Bottom;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The delete confirmation dialog is always part of the tree; its Visible flag comes
            // from the ViewModel, and the user's answer is delivered as a bool to
            // ViewModel.UserResponse.
            builder.OpenComponent<DeleteConfirm>(0);
            builder.AddAttribute(1, "UserResponse", EventCallback.Factory.Create<bool>(this, ViewModel.UserResponse));
            builder.AddAttribute(2, "Visible", ViewModel.IsDeleteConfirmDialogVisible);
            builder.CloseComponent();

            // One tooltip serves every element carrying the id hover-tooltip (the search, clear,
            // edit and delete buttons), showing that element's title attribute on hover.
            builder.OpenComponent<TelerikTooltip>(3);
            builder.AddAttribute(4, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(5, "ShowOn", TooltipShowEvent.Hover);
            builder.AddAttribute(6, "Position", position);
            builder.CloseComponent();

            // The loading indicator is added only while the ViewModel reports processing; its
            // fixed sequence number lets the diff insert and remove it without disturbing the
            // frames that follow.
            if (ViewModel.PageProcessing)
            {
                builder.OpenComponent<Loading>(7);
                builder.CloseComponent();
            }

            builder.OpenElement(8, "div");
            // The list panel is shown or hidden only through the CSS display value in
            // ViewModel.displayGrid, so its grid and filters stay mounted while the edit panel is
            // visible.
            builder.AddAttribute(9, "style", "display:" + ViewModel.displayGrid);
            builder.OpenElement(10, "section");
            builder.AddAttribute(11, "class", "pb-2");

            // Each helper starts its sequence numbers at 0; wrapping it in a region gives those
            // numbers a separate scope so they cannot collide with this method's numbers 0-16.
            builder.OpenRegion(12);
            RenderHeading(builder);
            builder.CloseRegion();

            builder.OpenRegion(13);
            RenderFilters(builder);
            builder.CloseRegion();

            builder.OpenRegion(14);
            RenderEmployeeGrid(builder);
            builder.CloseRegion();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(15, "div");
            // The edit panel is toggled the same way through ViewModel.displayEditMode, but its
            // content exists only while tab equals 1; when tab changes away, Blazor removes and
            // disposes EmployeesInformationUpdate.
            builder.AddAttribute(16, "style", "display:" + ViewModel.displayEditMode);
            if (ViewModel.tab == 1)
            {
                // The editor receives the AspNet user id of the employee to edit and is given the
                // base class's UpdateClose as its callback.
                builder.OpenComponent<EmployeesInformationUpdate>(17);
                builder.AddAttribute(18, "EmployeeAspnetUserId", ViewModel.EmployeeAspnetUserId);
                builder.AddAttribute(19, "UpdateClose", EventCallback.Factory.Create(this, UpdateClose));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        private void RenderHeading(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "heading_top_section");
            builder.OpenElement(4, "nav");
            // Bootstrap 5 reads this CSS variable to draw '>' between breadcrumb items.
            builder.AddAttribute(5, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(6, "aria-label", "breadcrumb");
            builder.OpenElement(7, "ol");
            builder.AddAttribute(8, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(9, "li");
            builder.AddAttribute(10, "class", "breadcrumb-item");
            builder.AddContent(11, locNav["admin"].Value);
            builder.CloseElement();
            builder.OpenElement(12, "li");
            // The second item is marked as the current page via aria-current, so assistive
            // technology announces it as the present location.
            builder.AddAttribute(13, "class", "breadcrumb-item active");
            builder.AddAttribute(14, "aria-current", "page");
            builder.AddContent(15, localizer["manageEmployee"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "row pt-2 align-items-center");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col-12");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "heading");
            builder.OpenElement(22, "h3");
            builder.AddAttribute(23, "class", "fw-bold mb-0");
            builder.AddContent(24, localizer["manageEmployee"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the filter card: six labelled inputs that edit the query request in place,
        /// followed by search and clear buttons. Changing a field only updates the request object;
        /// nothing in this method starts a grid read directly.
        /// </summary>
        private void RenderFilters(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow mb-4 mt-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-body");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row");
            builder.OpenElement(6, "div");
            // The filters take 11 of 12 Bootstrap columns on xxl screens and 10 on lg; the button
            // column opened after the fields takes the remaining space.
            builder.AddAttribute(7, "class", "col-xxl-11 col-lg-10 col-sm-12");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row align-items-start");

            // The integers 10-15 are sequence numbers in this method; RenderFilterField opens a
            // region with each one, so the fields' own internal numbering does not clash.
            RenderFilterField(builder, 10, "col-xxl-2 col-lg-4 col-sm-6 ", localizer["employee"].Value,
                TextBox(ViewModel.GetClientEmployeesQueryRequest.EmployeeName,
                    value => ViewModel.GetClientEmployeesQueryRequest.EmployeeName = value,
                    () => ViewModel.GetClientEmployeesQueryRequest.EmployeeName));

            RenderFilterField(builder, 11, "col-xxl-2 col-lg-4 col-sm-6  ", locCommon["emailAddress"].Value,
                TextBox(ViewModel.GetClientEmployeesQueryRequest.EmployeeEmail,
                    value => ViewModel.GetClientEmployeesQueryRequest.EmployeeEmail = value,
                    () => ViewModel.GetClientEmployeesQueryRequest.EmployeeEmail));

            RenderFilterField(builder, 12, "col-xxl-2 col-lg-4 col-sm-6 ", localizer["licenseplate"].Value,
                TextBox(ViewModel.GetClientEmployeesQueryRequest.CarPlateNumber,
                    value => ViewModel.GetClientEmployeesQueryRequest.CarPlateNumber = value,
                    () => ViewModel.GetClientEmployeesQueryRequest.CarPlateNumber));

            RenderFilterField(builder, 13, "col-xxl-2 col-lg-4 col-sm-6 ", localizer["licensenumber"].Value,
                TextBox(ViewModel.GetClientEmployeesQueryRequest.DrivingLicenceNumber,
                    value => ViewModel.GetClientEmployeesQueryRequest.DrivingLicenceNumber = value,
                    () => ViewModel.GetClientEmployeesQueryRequest.DrivingLicenceNumber));

            // The date picker binds a nullable DateTime, so a cleared picker stores null in
            // LicenseControlDate; the dd-MM-yyyy pattern shows day, then month, then a four-digit
            // year.
            RenderFilterField(builder, 14, "col-xxl-2 col-lg-4 col-sm-6 ", localizer["licenseDate"].Value, datePicker =>
            {
                datePicker.OpenComponent<TelerikDatePicker<DateTime?>>(0);
                datePicker.AddAttribute(1, "Class", "form-control");
                datePicker.AddAttribute(2, "Format", "dd-MM-yyyy");
                datePicker.AddAttribute(3, "Value", ViewModel.GetClientEmployeesQueryRequest.LicenseControlDate);
                datePicker.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this,
                    value => ViewModel.GetClientEmployeesQueryRequest.LicenseControlDate = value));
                datePicker.AddAttribute(5, "ValueExpression",
                    (Expression<Func<DateTime?>>)(() => ViewModel.GetClientEmployeesQueryRequest.LicenseControlDate));
                datePicker.CloseComponent();
            });

            // Lists companies from ViewModel.GetAllCompanyForDropDownResponse, displays
            // CompanyName and stores the chosen row's Id in the nullable ClientId; while ClientId
            // is null the localized "select" placeholder shows.
            RenderFilterField(builder, 15, "col-xxl-2 col-lg-4 col-sm-6 ", localizer["ClientName"].Value, dropDown =>
            {
                dropDown.OpenComponent<TelerikDropDownList<GetAllCompanyForDropDownResponseModel, int?>>(0);
                dropDown.AddAttribute(1, "Class", "form-control");
                dropDown.AddAttribute(2, "Data", ViewModel.GetAllCompanyForDropDownResponse);
                dropDown.AddAttribute(3, "TextField", "CompanyName");
                dropDown.AddAttribute(4, "ValueField", "Id");
                dropDown.AddAttribute(5, "Placeholder", locCommon["select"].Value);
                dropDown.AddAttribute(6, "Value", ViewModel.GetClientEmployeesQueryRequest.ClientId);
                dropDown.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int?>(this,
                    value => ViewModel.GetClientEmployeesQueryRequest.ClientId = value));
                dropDown.AddAttribute(8, "ValueExpression",
                    (Expression<Func<int?>>)(() => ViewModel.GetClientEmployeesQueryRequest.ClientId));
                // Keeps the popup between 50 and 150 pixels tall, so a long company list scrolls
                // inside it.
                dropDown.AddAttribute(9, "ChildContent", (RenderFragment)(popup =>
                {
                    popup.OpenComponent<DropDownListPopupSettings>(10);
                    popup.AddAttribute(11, "MinHeight", "50px");
                    popup.AddAttribute(12, "MaxHeight", "150px");
                    popup.CloseComponent();
                }));
                dropDown.CloseComponent();
            });

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "col-xxl-1 col-lg-2 pl-1 pt-4 text-right text-xl-left");

            builder.OpenElement(18, "button");
            builder.AddAttribute(19, "type", "button");
            builder.AddAttribute(20, "class", "btn btn-default mb-4 ml-0 p-2");
            builder.AddAttribute(21, "title", locCommon["search"].Value);
            // Shares the hover-tooltip id so the single tooltip displays this button's localized
            // "search" title.
            builder.AddAttribute(22, "id", "hover-tooltip");
            builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, EmployeeFilterChanged));
            builder.AddMarkupContent(24, "<i class='bx bx-search d-flex'></i>");
            builder.CloseElement();

            builder.OpenElement(25, "button");
            builder.AddAttribute(26, "type", "button");
            builder.AddAttribute(27, "class", "btn btn-border mb-4 ml-1 p-2");
            builder.AddAttribute(28, "title", locCommon["clear"].Value);
            builder.AddAttribute(29, "id", "hover-tooltip");
            builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clear));
            builder.AddMarkupContent(31, "<i class='bx bx-x d-flex'></i>");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps any input fragment in a column div and a Telerik floating label, inside a region
        /// keyed by the caller's sequence number. The span catches keypress events bubbling up from
        /// the input and forwards them to KeyHandlerTb, so every filter field shares one keyboard
        /// handler.
        /// </summary>
        private void RenderFilterField(RenderTreeBuilder builder, int sequence, string columnClass, string label, RenderFragment field)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            builder.OpenComponent<TelerikFloatingLabel>(2);
            builder.AddAttribute(3, "Text", label);
            builder.AddAttribute(4, "Class", "w-100");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(6, "span");
                content.AddAttribute(7, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
                content.AddContent(8, field);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Hand-written equivalent of two-way binding for a Telerik text box: value is captured
        /// when the fragment is built, ValueChanged writes edits back through setValue, and
        /// ValueExpression tells the component which property it is bound to.
        /// </summary>
        private RenderFragment TextBox(string value, Action<string> setValue, Expression<Func<string>> valueExpression) => builder =>
        {
            builder.OpenComponent<TelerikTextBox>(0);
            builder.AddAttribute(1, "Class", "form-control");
            builder.AddAttribute(2, "Value", value);
            builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create(this, setValue));
            builder.AddAttribute(4, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        private void RenderEmployeeGrid(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow mb-4 mt-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-body");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "mb-4 text-right");
            builder.OpenElement(6, "button");
            builder.AddAttribute(7, "type", "submit");
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddEmployee));
            builder.AddAttribute(9, "class", "btn btn-green");
            builder.AddMarkupContent(10, "<i class=\"bx bx-plus\"></i> ");
            builder.AddContent(11, localizer["addNewEmployee"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<TelerikGrid<GetEmployeeResponseModel>>(12);
            // No Data is passed; the grid calls ReadItems with GridReadEventArgs whenever it needs
            // rows, such as on first load or after a page or sort change, so paging and sorting
            // are carried out by the base class.
            builder.AddAttribute(13, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            builder.AddAttribute(14, "PageSize", Fleet.Constants.CommonProperty.ConstantVariables.PageSize);
            builder.AddAttribute(15, "Resizable", true);
            builder.AddAttribute(16, "Sortable", true);
            // The pager appears only once TotalRecord is positive; with no rows the grid shows the
            // NoDataTemplate text instead.
            builder.AddAttribute(17, "Pageable", ViewModel.TotalRecord > 0);
            builder.AddAttribute(18, "GridColumns", (RenderFragment)RenderColumns);
            builder.AddAttribute(19, "NoDataTemplate", (RenderFragment)(noData =>
            {
                noData.OpenElement(20, "p");
                noData.AddContent(21, localizer["noDataDisplay"].Value);
                noData.CloseElement();
            }));
            // Stores the rendered grid instance in ViewModel.GridRef so code outside this method
            // can act on the live grid.
            builder.AddComponentReferenceCapture(22, grid => ViewModel.GridRef = (TelerikGrid<GetEmployeeResponseModel>)grid);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Defines eight columns; columns with a Template build their own cell content from the
        /// row, which arrives typed as object and is cast back to GetEmployeeResponseModel.
        /// </summary>
        private void RenderColumns(RenderTreeBuilder columns)
        {
            columns.OpenComponent<GridColumn>(0);
            columns.AddAttribute(1, "Title", localizer["employee"].Value);
            columns.AddAttribute(2, "Field", "EmployeeName");
            columns.AddAttribute(3, "Editable", false);
            columns.AddAttribute(4, "Width", "150px");
            // Joins first and last name with one space: FirstName "Ana" and LastName "Ruiz" give
            // "Ana Ruiz", while a null LastName contributes an empty string and leaves "Ana ".
            // Because Field is EmployeeName, sort requests for this column name that property
            // rather than the displayed text.
            columns.AddAttribute(5, "Template", (RenderFragment<object>)(context => cell =>
            {
                var employee = context as GetEmployeeResponseModel;
                cell.AddContent(6, employee.FirstName + " " + employee.LastName);
            }));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(7);
            columns.AddAttribute(8, "Field", "DrivingLicenceNumber");
            columns.AddAttribute(9, "Title", localizer["licensenumber"].Value);
            columns.AddAttribute(10, "Width", "150px");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(11);
            columns.AddAttribute(12, "Field", "LicensePlateNumber");
            columns.AddAttribute(13, "Title", localizer["licenseplate"].Value);
            columns.AddAttribute(14, "Width", "150px");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(15);
            // Has no Field, so its cell text comes only from the template, which formats
            // LastModifiedDate through the ConvertToDatetime helper.
            columns.AddAttribute(16, "Title", localizer["lastupdated"].Value);
            columns.AddAttribute(17, "Width", "150px");
            columns.AddAttribute(18, "Template", (RenderFragment<object>)(context => cell =>
            {
                cell.AddContent(19, ConvertToDatetime.ConvertUtcToLocalDateInLongStringWithoutWeekdayAndTime((context as GetEmployeeResponseModel).LastModifiedDate));
            }));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(20);
            columns.AddAttribute(21, "Title", localizer["licenseDate"].Value);
            columns.AddAttribute(22, "Width", "150px");
            // Formats LicenseControlDate with the same helper as the last-updated column, so both
            // dates read alike.
            columns.AddAttribute(23, "Template", (RenderFragment<object>)(context => cell =>
            {
                cell.AddContent(24, ConvertToDatetime.ConvertUtcToLocalDateInLongStringWithoutWeekdayAndTime((context as GetEmployeeResponseModel).LicenseControlDate));
            }));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(25);
            columns.AddAttribute(26, "Title", localizer["designation-name"].Value);
            columns.AddAttribute(27, "Field", "DesignationTitle");
            columns.AddAttribute(28, "Editable", false);
            columns.AddAttribute(29, "Width", "150px");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(30);
            columns.AddAttribute(31, "Title", localizer["ClientName"].Value);
            columns.AddAttribute(32, "Field", "ClientName");
            columns.AddAttribute(33, "Editable", false);
            columns.AddAttribute(34, "Width", "150px");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(35);
            // Field is Id with filtering turned off; the cell shows edit and delete buttons
            // instead of the id value.
            columns.AddAttribute(36, "Field", "Id");
            columns.AddAttribute(37, "Title", locCommon["action"].Value);
            columns.AddAttribute(38, "Filterable", false);
            columns.AddAttribute(39, "Width", "150px");
            columns.AddAttribute(40, "Template", (RenderFragment<object>)(context => cell =>
            {
                var model = context as GetEmployeeResponseModel;

                cell.OpenElement(41, "button");
                // Each row's lambda captures that row's own model, so a click acts on the right
                // employee; EditEmployee receives 1, the same value BuildRenderTree compares tab
                // against, plus the row's AspnetUserId.
                cell.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditEmployee(1, model.AspnetUserId)));
                cell.AddAttribute(43, "id", "hover-tooltip");
                cell.AddAttribute(44, "title", locCommon["edit"].Value);
                cell.AddAttribute(45, "class", "btn fill-icon fill-green-icon");
                cell.AddMarkupContent(46, "<i class='bx bxs-pencil'></i>");
                cell.CloseElement();

                cell.OpenElement(47, "button");
                // Passes the whole row model, not only its id, to DeleateEmployee.
                cell.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleateEmployee(model)));
                cell.AddAttribute(49, "id", "hover-tooltip");
                cell.AddAttribute(50, "title", locCommon["delete"].Value);
                cell.AddAttribute(51, "class", "btn fill-icon fill-red-icon");
                cell.AddMarkupContent(52, "<i class='bx bx-trash'></i>");
                cell.CloseElement();
            }));
            columns.CloseComponent();
        }
    }
}
