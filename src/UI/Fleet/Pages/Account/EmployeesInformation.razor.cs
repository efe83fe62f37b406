/*
 * Renders the employee management page at /employee-information by building its render tree
 * directly in code rather than from markup. The page has two areas toggled by CSS display values,
 * displayGrid for the search-and-list view and displayEditMode for the edit view. All data, state
 * and handlers (searchEmployeeQuery, ReadItems, EmployeeFilterChanged, Clear, AddEmployee,
 * EditEmployee, DeleateEmployee, UserResponse, UpdateClose) come from EmployeesInformationBase,
 * and this class only wires them into Telerik components and HTML. Private helpers each open their
 * own render region, so they can number their frames from zero without clashing with the caller's
 * sequence numbers.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Application.Models;
using Fleet.Constants.CommonProperty;
using Fleet.Environments;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Resources.Shared;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{

    [Route("/employee-information")]
    public class EmployeesInformation : EmployeesInformationBase
    {
        /// <summary>
        /// Localizer for navigation text; here it supplies only the "admin" breadcrumb entry.
        /// </summary>
        [Inject] IStringLocalizer<ResourceNavMenu> locNav { get; set; }
        /// <summary>
        /// Localizer for words shared across pages: button titles, column titles and the employee
        /// column heading.
        /// </summary>
        [Inject] IStringLocalizer<ResourceCommon> locCommon { get; set; }
        /// <summary>
        /// Localizer for page-specific text, including the filter labels whose keys are passed into
        /// AddFilterField.
        /// </summary>
        [Inject] IStringLocalizer<ResourceMainAccount> localizer { get; set; }
        [Inject] IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Read on every render, so changing this field moves the tooltip on the next render.
        /// </summary>
        TooltipPosition position = TooltipPosition.Bottom;

        /// <summary>
        /// The sequence numbers here are fixed literals, not counters, because Blazor diffs frames
        /// by sequence number; the conditional Loading frame keeps number 7 whether or not it is
        /// emitted, so later frames keep stable numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The delete confirmation dialog is always in the tree, and
            // IsDeleteConfirmDialogVisible decides whether it shows; its answer goes back to
            // UserResponse.
            builder.OpenComponent<DeleteConfirm>(0);
            builder.AddAttribute(1, "UserResponse", EventCallback.Factory.Create<bool>(this, UserResponse));
            builder.AddAttribute(2, "Visible", IsDeleteConfirmDialogVisible);
            builder.CloseComponent();

            // One tooltip serves the whole page: it attaches to every element whose id is
            // hover-tooltip, which includes the search and clear buttons and the edit and delete
            // buttons in each grid row, and shows their title text.
            builder.OpenComponent<TelerikTooltip>(3);
            builder.AddAttribute(4, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(5, "ShowOn", TooltipShowEvent.Hover);
            builder.AddAttribute(6, "Position", position);
            builder.CloseComponent();

            if (PageProcessing)
            {
                builder.OpenComponent<Loading>(7);
                builder.CloseComponent();
            }

            // The list view is hidden or shown only through the display style, so the grid and
            // filter inputs stay mounted and keep their state while the edit view is open.
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "style", "display:" + displayGrid);

            AddHeader(builder, 10);
            AddFilterCard(builder, 11);
            AddGridCard(builder, 12);

            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "style", "display:" + displayEditMode);
            // The update component is created only while tab is 1, so it is rebuilt each time tab
            // becomes 1 and removed when tab changes to anything else.
            if (tab == 1)
            {
                builder.OpenComponent<EmployeesInformationUpdate>(15);
                builder.AddAttribute(16, "EmployeeAspnetUserId", EmployeeAspnetUserId);
                // UpdateClose is wrapped as a Func<Task> so the factory picks the async overload
                // and the base class can await work before switching views back.
                builder.AddAttribute(17, "UpdateClose", EventCallback.Factory.Create(this, new Func<Task>(UpdateClose)));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Emits the breadcrumb (admin, then the current page marked with aria-current) followed by
        /// the page title; both the active breadcrumb and the heading use the same manageEmployee
        /// text.
        /// </summary>
        private void AddHeader(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "pb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "heading_top_section");
            builder.OpenElement(6, "nav");
            // The breadcrumb separator is set through a CSS custom property inline, so only this
            // breadcrumb uses the '>' divider.
            builder.AddAttribute(7, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(8, "aria-label", "breadcrumb");
            builder.OpenElement(9, "ol");
            builder.AddAttribute(10, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(11, "li");
            builder.AddAttribute(12, "class", "breadcrumb-item");
            builder.AddContent(13, (string)locNav["admin"]);
            builder.CloseElement();
            builder.OpenElement(14, "li");
            builder.AddAttribute(15, "class", "breadcrumb-item active");
            builder.AddAttribute(16, "aria-current", "page");
            builder.AddContent(17, (string)localizer["manageEmployee"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "row pt-2 align-items-center");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-12");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "heading");
            builder.OpenElement(24, "h3");
            builder.AddAttribute(25, "class", "fw-bold mb-0");
            builder.AddContent(26, (string)localizer["manageEmployee"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Lays out four filter inputs in one row and the search and clear buttons in a narrow side
        /// column; the inputs only update searchEmployeeQuery, and nothing is queried until
        /// EmployeeFilterChanged runs.
        /// </summary>
        private void AddFilterCard(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow mb-4 mt-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-body");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-xxl-11 col-lg-10 col-sm-12");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row align-items-start");

            // Each text box gets a setter lambda and a getter expression on the same
            // searchEmployeeQuery property, so typing writes straight into the shared query object
            // that the base class reads when filtering.
            AddFilterField(builder, 10, "col-xl-2 col-lg-3 col-sm-6", "employee",
                SearchTextBox(searchEmployeeQuery.employeeName, value => { searchEmployeeQuery.employeeName = value; }, () => searchEmployeeQuery.employeeName));
            AddFilterField(builder, 11, "col-xl-2 col-lg-3 col-sm-6", "licenseplate",
                SearchTextBox(searchEmployeeQuery.carPlateNumber, value => { searchEmployeeQuery.carPlateNumber = value; }, () => searchEmployeeQuery.carPlateNumber));
            AddFilterField(builder, 12, "col-xl-2 col-lg-3 col-sm-6", "licensenumber",
                SearchTextBox(searchEmployeeQuery.drivingLicenceNumber, value => { searchEmployeeQuery.drivingLicenceNumber = value; }, () => searchEmployeeQuery.drivingLicenceNumber));
            // The date picker reads searchEmployeeQuery itself instead of taking a captured value,
            // because the fragment runs at render time.
            AddFilterField(builder, 13, "col-xl-4 col-lg-3 col-sm-6", "licenseDate", LicenseDatePicker());

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-xl-1 col-lg-2 pl-0 pt-4 text-right text-xl-left");
            builder.OpenElement(16, "button");
            builder.AddAttribute(17, "type", "button");
            builder.AddAttribute(18, "class", "btn btn-default mb-4 ml-0 p-2");
            builder.AddAttribute(19, "title", (string)locCommon["search"]);
            builder.AddAttribute(20, "id", "hover-tooltip");
            // Passing a parameterless Func<Task> lets the callback ignore the MouseEventArgs while
            // still awaiting EmployeeFilterChanged, after which the component re-renders.
            builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(EmployeeFilterChanged)));
            builder.AddMarkupContent(22, "<i class='bx bx-search d-flex'></i>");
            builder.CloseElement();
            builder.AddMarkupContent(23, "\n");
            builder.OpenElement(24, "button");
            builder.AddAttribute(25, "type", "button");
            builder.AddAttribute(26, "class", "btn btn-border mb-4 ml-1 p-2");
            builder.AddAttribute(27, "title", (string)locCommon["clear"]);
            builder.AddAttribute(28, "id", "hover-tooltip");
            // Clear is a synchronous Action; the factory still turns it into a click callback that
            // triggers a re-render of this component afterwards.
            builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(Clear)));
            builder.AddMarkupContent(30, "<i class='bx bx-x d-flex'></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps any input fragment in a column div and a floating label whose text is
        /// localizer[labelKey]; a labelKey with no resource entry shows the key itself, as
        /// IStringLocalizer does for missing names.
        /// </summary>
        private void AddFilterField(RenderTreeBuilder builder, int sequence, string columnClass, string labelKey, RenderFragment input)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            builder.OpenComponent<TelerikFloatingLabel>(2);
            builder.AddAttribute(3, "Text", (string)localizer[labelKey]);
            builder.AddAttribute(4, "Class", "w-100");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(labelContent =>
            {
                labelContent.OpenElement(6, "span");
                // The keypress handler sits on a wrapping span, so key presses in the inner input
                // bubble up to KeyHandlerTb for every filter field, text boxes and date picker
                // alike.
                labelContent.AddAttribute(7, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Func<KeyboardEventArgs, Task>(KeyHandlerTb)));
                labelContent.AddContent(8, input);
                labelContent.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Value is captured when the fragment is created, during the parent's render, so the box
        /// shows the query value as of that render; ValueChanged writes the new text back through
        /// setValue and ValueExpression names the bound property for Telerik's binding.
        /// </summary>
        private RenderFragment SearchTextBox(string value, Action<string> setValue, Expression<Func<string>> valueExpression) => builder =>
        {
            builder.OpenComponent<TelerikTextBox>(0);
            builder.AddAttribute(1, "Class", "form-control");
            builder.AddAttribute(2, "Value", value);
            builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(4, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// The picker binds a nullable DateTime, so clearing it stores null in licensecontrolDate;
        /// input and display use the day-month-four-digit-year format.
        /// </summary>
        private RenderFragment LicenseDatePicker() => builder =>
        {
            builder.OpenComponent<TelerikDatePicker<DateTime?>>(0);
            builder.AddAttribute(1, "Class", "form-control");
            builder.AddAttribute(2, "Format", "dd-MM-yyyy");
            builder.AddAttribute(3, "Value", searchEmployeeQuery.licensecontrolDate);
            builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, new Action<DateTime?>(value => { searchEmployeeQuery.licensecontrolDate = value; })));
            builder.AddAttribute(5, "ValueExpression", (Expression<Func<DateTime?>>)(() => searchEmployeeQuery.licensecontrolDate));
            builder.CloseComponent();
        };

        /// <summary>
        /// Builds the card holding the add button and the grid; the grid loads its rows through
        /// OnRead, so ReadItems is called for paging and sorting changes instead of the grid
        /// holding a static data list.
        /// </summary>
        private void AddGridCard(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow mb-4 mt-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-body");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "mb-4 text-right");
            builder.OpenElement(6, "button");
            builder.AddAttribute(7, "type", "submit");
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(AddEmployee)));
            builder.AddAttribute(9, "class", "btn btn-green");
            builder.AddMarkupContent(10, "<i class=\"bx bx-plus\"></i> ");
            builder.AddContent(11, (string)localizer["addNewEmployee"]);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<TelerikGrid<EmployeeModel>>(12);
            builder.AddAttribute(13, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, new Func<GridReadEventArgs, Task>(ReadItems)));
            builder.AddAttribute(14, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(15, "Resizable", true);
            builder.AddAttribute(16, "Sortable", true);
            // The pager appears only when TotalRecord is above zero; with zero records the grid
            // shows the NoDataTemplate text without paging controls.
            builder.AddAttribute(17, "Pageable", TotalRecord > 0);
            builder.AddAttribute(18, "GridColumns", (RenderFragment)AddGridColumns);
            builder.AddAttribute(19, "NoDataTemplate", (RenderFragment)(noData =>
            {
                noData.OpenElement(0, "p");
                noData.AddContent(1, (string)localizer["noDataDisplay"]);
                noData.CloseElement();
            }));
            // Stores the rendered grid instance in GridRef each time the reference is captured,
            // giving the base class a handle to the live grid.
            builder.AddComponentReferenceCapture(20, grid => GridRef = (TelerikGrid<EmployeeModel>)grid);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Defines six columns; three bind plain model fields, while the name, last-updated and
        /// action columns use templates that cast the row context to EmployeeModel.
        /// </summary>
        private void AddGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Title", (string)locCommon["employee"]);
            // The Field names EmployeeName for sorting, while the template displays FirstName and
            // LastName joined by a single space, for example "Ann" and "Lee" become "Ann Lee".
            builder.AddAttribute(2, "Field", "EmployeeName");
            builder.AddAttribute(3, "Editable", false);
            builder.AddAttribute(4, "Template", (RenderFragment<object>)(context => cell =>
            {
                var employee = context as EmployeeModel;
                cell.AddContent(0, employee.FirstName + " " + employee.LastName);
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(5);
            builder.AddAttribute(6, "Field", "DrivingLicenceNumber");
            builder.AddAttribute(7, "Title", (string)localizer["licensenumber"]);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(8);
            builder.AddAttribute(9, "Field", "EmployeeTypeValue");
            builder.AddAttribute(10, "Title", (string)localizer["employeeType"]);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(11);
            builder.AddAttribute(12, "Field", "LicensePlateNumber");
            builder.AddAttribute(13, "Title", (string)localizer["licenseplate"]);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(14);
            // This column has no Field, so its cells come only from the template, which formats
            // LastModifiedDate through ConvertToDatetime as a long date without weekday or time.
            builder.AddAttribute(15, "Title", (string)localizer["lastupdated"]);
            builder.AddAttribute(16, "Width", "150px");
            builder.AddAttribute(17, "Template", (RenderFragment<object>)(context => cell =>
            {
                cell.AddContent(0, ConvertToDatetime.ConvertUtcToLocalDateInLongStringWithoutWeekdayAndTime((context as EmployeeModel).LastModifiedDate));
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(18);
            builder.AddAttribute(19, "Field", "Id");
            builder.AddAttribute(20, "Title", (string)locCommon["action"]);
            // The action column is bound to Id but turns off filtering, and its template draws
            // edit and delete buttons instead of showing the Id.
            builder.AddAttribute(21, "Filterable", false);
            builder.AddAttribute(22, "Template", (RenderFragment<object>)(context => cell =>
            {
                // The row model is captured by each button's lambda, so each row's buttons act on
                // that row's employee.
                var model = context as EmployeeModel;

                cell.OpenElement(0, "button");
                // Passes 1 together with the row's AspnetUserId to EditEmployee; BuildRenderTree
                // shows EmployeesInformationUpdate only when tab equals 1.
                cell.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => EditEmployee(1, model.AspnetUserId))));
                cell.AddAttribute(2, "id", "hover-tooltip");
                cell.AddAttribute(3, "title", (string)locCommon["edit"]);
                cell.AddAttribute(4, "class", "btn fill-icon fill-green-icon");
                cell.AddMarkupContent(5, "<i class='bx bxs-pencil'></i>");
                cell.CloseElement();

                cell.AddMarkupContent(6, "\n");

                cell.OpenElement(7, "button");
                // The delete button hands the whole row model to DeleateEmployee, and the
                // confirmation dialog's answer arrives separately through UserResponse.
                cell.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => DeleateEmployee(model))));
                cell.AddAttribute(9, "id", "hover-tooltip");
                cell.AddAttribute(10, "title", (string)locCommon["delete"]);
                cell.AddAttribute(11, "class", "btn fill-icon fill-red-icon");
                cell.AddMarkupContent(12, "<i class='bx bx-trash'></i>");
                cell.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
