using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Application.Models;
using Fleet.Constants.CommonProperty;
using Fleet.Environments;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Resources.Shared;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CompanyClients.ClientInvoices
{
    [Authorize]
    [Route("/compnay-client-invoices")]
    public class Invoices : InvoicesBase
    {
        [Inject]
        private IStringLocalizer<ResourceNavMenu> locNav { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }

        [Inject]
        private IStringLocalizer<ResourceMainAccount> localizer { get; set; }

        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DeleteConfirm>(0);
            builder.AddAttribute(1, "UserResponse", EventCallback.Factory.Create<bool>(this, ViewModel.UserResponse));
            builder.AddAttribute(2, "Visible", ViewModel.IsDeleteConfirmDialogVisible);
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n");

            builder.OpenComponent<TelerikTooltip>(4);
            builder.AddAttribute(5, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(6, "ShowOn", TooltipShowEvent.Hover);
            builder.AddAttribute(7, "Position", TooltipPosition.Bottom);
            builder.CloseComponent();

            if (ViewModel.Loader)
            {
                builder.OpenComponent<Loading>(8);
                builder.CloseComponent();
            }

            BuildHeading(builder);
            BuildFilters(builder);
            BuildGrid(builder);

            if (showInvoice)
            {
                builder.OpenComponent<InvoiceDetails>(167);
                builder.CloseComponent();
            }
        }

        private void BuildHeading(RenderTreeBuilder builder)
        {
            builder.OpenElement(9, "section");
            builder.AddAttribute(10, "class", "pb-2");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "heading_top_section");
            builder.OpenElement(15, "nav");
            builder.AddAttribute(16, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(17, "aria-label", "breadcrumb");
            builder.OpenElement(18, "ol");
            builder.AddAttribute(19, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(20, "li");
            builder.AddAttribute(21, "class", "breadcrumb-item");
            builder.AddContent(22, (string)locNav["admin"]);
            builder.CloseElement();
            builder.AddMarkupContent(23, "\r\n                    ");
            builder.OpenElement(24, "li");
            builder.AddAttribute(25, "class", "breadcrumb-item active");
            builder.OpenElement(26, "a");
            builder.AddContent(27, (string)locNav["invoices"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(28, "\r\n        ");

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "row pt-2 align-items-center");
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "col-12");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "heading");
            builder.OpenElement(35, "h3");
            builder.AddAttribute(36, "class", "fw-bold mb-0");
            builder.AddContent(37, (string)locNav["invoices"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.AddMarkupContent(38, "\r\n\r\n\r\n");
        }

        private void BuildFilters(RenderTreeBuilder builder)
        {
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "card shadow mb-4 mt-3");
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "card-body");
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "row");
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "col-xxl-10 col-sm-12");
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "row align-items-start");

            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "col-xl-3 col-lg-3 col-sm-5 mb-3");
            builder.OpenComponent<TelerikFloatingLabel>(51);
            builder.AddAttribute(52, "Text", (string)localizer["year"]);
            builder.AddAttribute(53, "Class", "w-100");
            builder.AddAttribute(54, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(55, "span");
                content.AddAttribute(56, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
                AddMetaDataComboBox(content, 57, ViewModel.RaisedOnYears, ViewModel.PaginatedPostRequest.Year,
                    value => ViewModel.PaginatedPostRequest.Year = value,
                    () => ViewModel.PaginatedPostRequest.Year);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(65, "\r\n                    ");

            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "col-xl-3 col-lg-3 col-sm-4 mb-3");
            builder.OpenComponent<TelerikFloatingLabel>(68);
            builder.AddAttribute(69, "Text", (string)localizer["invoice-for-month"]);
            builder.AddAttribute(70, "Class", "w-100");
            builder.AddAttribute(71, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(72, "span");
                content.AddAttribute(73, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
                AddMetaDataComboBox(content, 74, ViewModel.RaisedOnMonths, ViewModel.PaginatedPostRequest.Month,
                    value => ViewModel.PaginatedPostRequest.Month = value,
                    () => ViewModel.PaginatedPostRequest.Month);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(82, "\r\n\r\n                    ");

            builder.OpenElement(83, "div");
            builder.AddAttribute(84, "class", "col-xl-3 col-lg-3 col-sm-3 pl-1 pt-4 text-right text-sm-left");
            builder.OpenElement(85, "button");
            builder.AddAttribute(86, "type", "button");
            builder.AddAttribute(87, "class", "btn btn-default mb-4 ml-0 p-2");
            builder.AddAttribute(88, "title", (string)locCommon["search"]);
            builder.AddAttribute(89, "id", "hover-tooltip");
            builder.AddAttribute(90, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Search()));
            builder.AddMarkupContent(91, "<i class='bx bx-search d-flex'></i>");
            builder.CloseElement();
            builder.AddMarkupContent(92, "\r\n                        ");
            builder.OpenElement(93, "button");
            builder.AddAttribute(94, "type", "button");
            builder.AddAttribute(95, "class", "btn btn-border mb-4 ml-1 p-2");
            builder.AddAttribute(96, "title", (string)locCommon["clear"]);
            builder.AddAttribute(97, "id", "hover-tooltip");
            builder.AddAttribute(98, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Clear()));
            builder.AddMarkupContent(99, "<i class='bx bx-x d-flex'></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(100, "\r\n\r\n");
        }

        private void AddMetaDataComboBox(RenderTreeBuilder builder, int sequence, IEnumerable<MetaDataModel> data, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            builder.OpenComponent<TelerikComboBox<MetaDataModel, int?>>(sequence);
            builder.AddAttribute(sequence + 1, "Data", data);
            builder.AddAttribute(sequence + 2, "TextField", "DisplayValue");
            builder.AddAttribute(sequence + 3, "ValueField", "Id");
            builder.AddAttribute(sequence + 4, "Placeholder", (string)locCommon["select"]);
            builder.AddAttribute(sequence + 5, "Value", value);
            builder.AddAttribute(sequence + 6, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddAttribute(sequence + 7, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        private void BuildGrid(RenderTreeBuilder builder)
        {
            builder.OpenElement(101, "section");
            builder.AddAttribute(102, "class", "card shadow");
            builder.OpenElement(103, "div");
            builder.AddAttribute(104, "class", "card-body");
            builder.OpenElement(105, "div");
            builder.AddAttribute(106, "class", "table-responsive tab-btn-inline table-scroll");

            builder.OpenComponent<TelerikGrid<GetAllCompanyInvoiceResponseModel>>(107);
            builder.AddAttribute(108, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            builder.AddAttribute(109, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(110, "Resizable", true);
            builder.AddAttribute(111, "Sortable", true);
            builder.AddAttribute(112, "Pageable", ViewModel.TotalRecord > 0);
            builder.AddAttribute(113, "GridColumns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(114);
                columns.AddAttribute(115, "Field", "InvoiceNo");
                columns.AddAttribute(116, "Title", (string)locCommon["invoice-number"]);
                columns.AddAttribute(117, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var item = (GetAllCompanyInvoiceResponseModel)context;
                    cell.OpenElement(118, "a");
                    cell.AddAttribute(119, "href", "/invoice-detials");
                    cell.AddAttribute(120, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectInvoice(item)));
                    cell.AddAttribute(121, "class", "blue-color text-underline");
                    cell.AddContent(122, item.InvoiceNo);
                    cell.CloseElement();
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(123, "\r\n                    ");

                columns.OpenComponent<GridColumn>(124);
                columns.AddAttribute(125, "Title", (string)localizer["period"]);
                columns.AddAttribute(126, "Field", "Period");
                columns.AddAttribute(127, "Editable", false);
                columns.AddAttribute(128, "Filterable", true);
                columns.CloseComponent();
                columns.AddMarkupContent(129, "\r\n                    ");

                columns.OpenComponent<GridColumn>(130);
                columns.AddAttribute(131, "Title", (string)localizer["ClientName"]);
                columns.AddAttribute(132, "Field", "ClientName");
                columns.AddAttribute(133, "Editable", false);
                columns.AddAttribute(134, "Filterable", true);
                columns.AddAttribute(135, "Locked", false);
                columns.CloseComponent();
                columns.AddMarkupContent(136, "\r\n                    ");

                columns.OpenComponent<GridColumn>(137);
                columns.AddAttribute(138, "Title", (string)locCommon["costcenter"]);
                columns.AddAttribute(139, "Field", "CostCenterName");
                columns.AddAttribute(140, "Editable", false);
                columns.AddAttribute(141, "Filterable", true);
                columns.CloseComponent();
                columns.AddMarkupContent(142, "\r\n                    ");

                columns.OpenComponent<GridColumn>(143);
                columns.AddAttribute(144, "Title", (string)localizer["invoice"]);
                columns.AddAttribute(145, "Field", "InvoiceUrl");
                columns.AddAttribute(146, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var invoice = context as GetAllCompanyInvoiceResponseModel;
                    if (!string.IsNullOrEmpty(invoice?.InvoiceUrl))
                    {
                        cell.OpenElement(147, "a");
                        cell.AddAttribute(148, "href", invoice?.InvoiceUrl);
                        cell.AddAttribute(149, "target", "_blank");
                        cell.AddAttribute(150, "class", "btn btn-default p-1");
                        cell.AddAttribute(151, "id", "hover-tooltip");
                        cell.AddAttribute(152, "title", (string)localizer["download"]);
                        cell.AddMarkupContent(153, "<i class='bx bx-download'></i>");
                        cell.CloseElement();
                    }
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(154, "\r\n\r\n                    ");

                columns.OpenComponent<GridColumn>(155);
                columns.AddAttribute(156, "Title", (string)localizer["invoicedetails"]);
                columns.AddAttribute(157, "Field", "InvoceDetailUrl");
                columns.AddAttribute(158, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var invoice = context as GetAllCompanyInvoiceResponseModel;
                    if (!string.IsNullOrEmpty(invoice?.InvoceDetailUrl))
                    {
                        cell.OpenElement(159, "a");
                        cell.AddAttribute(160, "href", invoice?.InvoceDetailUrl);
                        cell.AddAttribute(161, "target", "_blank");
                        cell.AddAttribute(162, "class", "btn btn-default p-1");
                        cell.AddAttribute(163, "id", "hover-tooltip");
                        cell.AddAttribute(164, "title", (string)localizer["download"]);
                        cell.AddMarkupContent(165, "<i class='bx bx-download'></i>");
                        cell.CloseElement();
                    }
                }));
                columns.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(166, grid => ViewModel.GridRef = (TelerikGrid<GetAllCompanyInvoiceResponseModel>)grid);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
