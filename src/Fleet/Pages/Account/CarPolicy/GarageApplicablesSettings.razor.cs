/*
 * Renders the garage-type settings only when CompanyId is positive and ViewModel.ShowComponets is
 * set; otherwise nothing is emitted. The card sits inside an EditForm over
 * ViewModel.GarageApplicablesSettingsPatchRequest, and a valid submit calls
 * UpdateGarageApplicablesSettings. ViewModel.IsChangeServices switches between two modes. View
 * mode shows a grid filtered to the garages whose MetadataValue is in GarageCategoryCodeList, plus
 * a change link that calls OnChangeServices. Change mode shows a multi-select checkbox grid over
 * every ClientGarageWorkShopSystem entry, which writes to ViewModel.SelectedItems, plus a submit
 * button and a close link.
 */
using Application.Models;
using Blazored.LocalStorage;
using Fleet.Constants.CommonProperty;
using Fleet.Environments;
using Fleet.Resources.Account;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fleet.Pages.Account.CarPolicy
{
    [Authorize]
    public class GarageApplicablesSettings : GarageApplicablesSettingsBase
    {
        [Inject]
        private IStringLocalizer<ResourceMainBookings> locbooking { get; set; }
        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject]
        private IStringLocalizer<ResourceMainAccount> localizer { get; set; }
        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (CompanyId > 0 && ViewModel.ShowComponets)
            {
                // EditForm's ChildContent is a RenderFragment<EditContext>. The context is ignored
                // here, because every field is read from ViewModel instead.
                RenderFragment<EditContext> formContent = context => formBuilder => BuildForm(formBuilder);

                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "mt-3");
                builder.OpenComponent<EditForm>(2);
                builder.AddAttribute(3, "Model", ViewModel.GarageApplicablesSettingsPatchRequest);
                builder.AddAttribute(4, "id", "form-edit-work-information");
                // OnValidSubmit fires only after the DataAnnotationsValidator added in BuildForm
                // passes. The header's submit button lies inside this form, so clicking it starts
                // that check.
                builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, UpdateGarageApplicablesSettings));
                builder.AddAttribute(6, "ChildContent", formContent);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// The validator is registered on the form's EditContext before the card is built. The
        /// header uses sequence numbers 11–36, the separator 37 and the body 38 onward, so these
        /// ranges must not overlap.
        /// </summary>
        private void BuildForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(7);
            builder.CloseComponent();
            builder.AddMarkupContent(8, "\r\n\r\n\r\n            ");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "card shadow");
            BuildHeader(builder);
            builder.AddMarkupContent(37, "\r\n                ");
            BuildBody(builder);
            builder.CloseElement();
        }

        private void BuildHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "card-header");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "row");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "col-sm-6 heading align-items-center d-flex");
            builder.OpenElement(17, "h6");
            builder.AddAttribute(18, "class", "d-flex");
            builder.AddContent(19, locCommon["type-of-garage"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(20, "\r\n                        ");

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "col-sm-6 text-end");
            // The confirm button is a real submit button with no onclick handler, so it works only
            // through the EditForm's validation. ViewModel.IsButtonDisabled can block it.
            if (ViewModel.IsChangeServices)
            {
                builder.OpenElement(23, "button");
                builder.AddAttribute(24, "type", "submit");
                builder.AddAttribute(25, "class", "btn btn-green");
                builder.AddAttribute(26, "disabled", ViewModel.IsButtonDisabled);
                builder.AddContent(27, locbooking["confirm"].Value);
                builder.CloseElement();
                builder.AddMarkupContent(28, "\r\n                                ");
                builder.OpenElement(29, "a");
                // The close link wraps OnChangeServicesClose in a lambda, while the change link
                // below passes OnChangeServices directly. Both re-render the component after they
                // run.
                builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnChangeServicesClose()));
                builder.AddAttribute(31, "class", "btn btn-border");
                builder.AddContent(32, locCommon["close"].Value);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(33, "a");
                builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnChangeServices));
                builder.AddAttribute(35, "class", "btn btn-green");
                builder.AddContent(36, locbooking["change"].Value);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "card-body");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "row");
            // The loading check is not part of an if/else here, so the loading component appears
            // above the grid and the grid still renders below it.
            if (ViewModel.Loader)
            {
                builder.OpenComponent<Loading>(42);
                builder.CloseComponent();
            }
            if (ViewModel.IsChangeServices)
            {
                BuildSelectableGarages(builder);
            }
            else
            {
                BuildSelectedGarages(builder);
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildSelectableGarages(RenderTreeBuilder builder)
        {
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "col-12");
            builder.OpenComponent<TelerikGrid<MetaDataModel>>(45);
            builder.AddAttribute(46, "Data", ViewModel.ClientGarageWorkShopSystem);
            builder.AddAttribute(47, "PageSize", ConstantVariables.PageSize);
            // Multiple selection combined with CheckBoxOnlySelection means only the checkbox
            // toggles a row, and clicking elsewhere on the row does nothing. SelectedItemsChanged
            // replaces ViewModel.SelectedItems with the grid's new set.
            builder.AddAttribute(48, "SelectionMode", GridSelectionMode.Multiple);
            builder.AddAttribute(49, "Pageable", true);
            builder.AddAttribute(50, "Class", "without-checkbox v-scroll-0 table-auto-width-mob");
            builder.AddAttribute(51, "Resizable", true);
            builder.AddAttribute(52, "Sortable", false);
            builder.AddAttribute(53, "SelectedItems", ViewModel.SelectedItems);
            builder.AddAttribute(54, "SelectedItemsChanged", EventCallback.Factory.Create<IEnumerable<MetaDataModel>>(this, items => ViewModel.SelectedItems = items));
            builder.AddAttribute(55, "GridColumns", new RenderFragment(BuildSelectableColumns));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildSelectableColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridCheckboxColumn>(56);
            builder.AddAttribute(57, "CheckBoxOnlySelection", true);
            builder.CloseComponent();
            builder.AddMarkupContent(58, "\r\n                                        ");
            builder.OpenComponent<GridColumn>(59);
            builder.AddAttribute(60, "Title", locCommon["Garage"].Value);
            builder.AddAttribute(61, "Field", "DisplayValue");
            builder.CloseComponent();
        }

        private void BuildSelectedGarages(RenderTreeBuilder builder)
        {
            // When ClientGarageWorkShopSystem is null, the null-conditional operator gives null
            // and the grid gets no data. The Where is lazy, so GarageCategoryCodeList is read when
            // the grid enumerates the rows, and it must be non-null at that point. Example: with
            // codes A and C and entries A, B and C, only A and C are shown.
            var selectedGarages = ViewModel.ClientGarageWorkShopSystem?
                .Where(x => ViewModel.GarageApplicablesSettingsPatchRequest.GarageCategoryCodeList.Contains(x.MetadataValue));

            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "col-12");
            builder.OpenComponent<TelerikGrid<MetaDataModel>>(64);
            builder.AddAttribute(65, "Data", selectedGarages);
            builder.AddAttribute(66, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(67, "Pageable", true);
            builder.AddAttribute(68, "Class", "without-checkbox v-scroll-0 table-auto-width-mob ");
            builder.AddAttribute(69, "Resizable", true);
            builder.AddAttribute(70, "Sortable", false);
            builder.AddAttribute(71, "GridColumns", new RenderFragment(BuildSelectedColumns));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// The read-only view shows only the garage name and has no checkbox column.
        /// </summary>
        private void BuildSelectedColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(72);
            builder.AddAttribute(73, "Title", locCommon["Garage"].Value);
            builder.AddAttribute(74, "Field", "DisplayValue");
            builder.CloseComponent();
        }
    }
}
