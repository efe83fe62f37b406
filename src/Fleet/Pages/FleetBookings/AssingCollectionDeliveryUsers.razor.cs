using System;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
namespace Fleet.Pages.FleetBookings
{
    public class AssingCollectionDeliveryUsers : AssingCollectionDeliveryUsersBase
    {
        [Inject] private IStringLocalizer<ResourceMainBookings> localizer { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] private Environments.IProductEnvironment ProductEnvironment { get; set; }
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(0);
            __builder.AddAttribute(1, "Model", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(this.ViewModel.BookingAuthorizedUser));
            __builder.AddAttribute(2, "OnValidSubmit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.EditContext>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, new Func<System.Threading.Tasks.Task>(this.SaveUpdateAuthorizedUser))));
            __builder.AddAttribute(3, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((context) => (__builder2) =>
            {
                __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.DataAnnotationsValidator>(4);
                __builder2.CloseComponent();
                if (this.ViewModel.Loader)
                {
                    __builder2.OpenComponent<Fleet.Shared.SmallLoading>(5);
                    __builder2.CloseComponent();
                }
                else
                {
                    __builder2.OpenElement(6, "div");
                    __builder2.AddAttribute(7, "class", "row align-items-center");
                    __builder2.OpenElement(8, "div");
                    __builder2.AddAttribute(9, "class", "col-sm-6");
                    __builder2.OpenElement(10, "h6");
                    __builder2.AddContent(11, this.locCommon[this.ViewModel.PageHeader]);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(12, "\r\n            ");
                    __builder2.OpenElement(13, "div");
                    __builder2.AddAttribute(14, "class", "col-sm-6 text-right mb-3");
                    __builder2.OpenElement(15, "button");
                    __builder2.AddAttribute(16, "type", "submit");
                    __builder2.AddAttribute(17, "class", "btn btn-default");
                    __builder2.AddAttribute(18, "id", "saveAuthUser");
                    __builder2.AddContent(19, this.locCommon["save"]);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(20, "\r\n                ");
                    __builder2.OpenElement(21, "a");
                    __builder2.AddAttribute(22, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Func<System.Threading.Tasks.Task>(this.Close)));
                    __builder2.AddAttribute(23, "class", "btn btn-border");
                    __builder2.AddContent(24, this.locCommon["close"]);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(25, "    \r\n        ");
                    __builder2.OpenElement(26, "div");
                    __builder2.AddAttribute(27, "class", "row mt-3");
                    __builder2.OpenElement(28, "div");
                    __builder2.AddAttribute(29, "class", "col-xxl-4 col-lg-6 col-sm-6 mb-4");
                    __builder2.OpenElement(30, "label");
                    __builder2.AddAttribute(31, "for", "First name");
                    __builder2.AddAttribute(32, "class", "input-group form-label");
                    __builder2.AddContent(33, this.localizer["name"]);
                    __builder2.AddContent(34, "  ");
                    __builder2.AddMarkupContent(35, "<span class=\"text-danger pl-1\"> * </span>");
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(36, "\r\n                ");
                    __builder2.OpenComponent<Telerik.Blazor.Components.TelerikTextBox>(37);
                    __builder2.AddAttribute(38, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.localizer["name"]));
                    __builder2.AddAttribute(39, "class", "form-control");
                    __builder2.AddAttribute(40, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.ViewModel.IsFormEditatble));
                    __builder2.AddAttribute(41, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.ViewModel.BookingAuthorizedUser.UserName));
                    __builder2.AddAttribute(42, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.UserName = __value, this.ViewModel.BookingAuthorizedUser.UserName))));
                    __builder2.AddAttribute(43, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => this.ViewModel.BookingAuthorizedUser.UserName));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(44, "\r\n                ");
                    __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateValidationMessage_0(__builder2, 45, 46, () => this.ViewModel.BookingAuthorizedUser.UserName);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(47, "\r\n            ");
                    __builder2.OpenElement(48, "div");
                    __builder2.AddAttribute(49, "class", "col-xxl-4 col-lg-6 col-sm-6 mb-4");
                    __builder2.OpenElement(50, "label");
                    __builder2.AddAttribute(51, "class", "input-group form-label ");
                    __builder2.AddContent(52, this.locCommon["mobilenumber"]);
                    __builder2.AddContent(53, "  ");
                    __builder2.AddMarkupContent(54, "<span class=\"text-danger pl-1\"> * </span>");
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(55, "\r\n                ");
                    __builder2.OpenElement(56, "div");
                    __builder2.AddAttribute(57, "class", "d-flex ");
                    __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateTelerikDropDownList_1(__builder2, 58, 59, this.ViewModel.ContryCodes, 60, "Key", 61, "Value", 62, "form-control mr-2 w-75", 63, this.locCommon["select"], 64, this.ViewModel.IsFormEditatble, 65, this.ViewModel.BookingAuthorizedUser.CountryCode, 66, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.CountryCode = __value, this.ViewModel.BookingAuthorizedUser.CountryCode)), 67, () => this.ViewModel.BookingAuthorizedUser.CountryCode);
                    __builder2.AddMarkupContent(68, "\r\n                    ");
                    __builder2.OpenComponent<Telerik.Blazor.Components.TelerikTextBox>(69);
                    __builder2.AddAttribute(70, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.locCommon["mobilenumber"]));
                    __builder2.AddAttribute(71, "MaxLength", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<int>>(13));
                    __builder2.AddAttribute(72, "class", "form-control");
                    __builder2.AddAttribute(73, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.ViewModel.IsFormEditatble));
                    __builder2.AddAttribute(74, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.ViewModel.BookingAuthorizedUser.Mobile));
                    __builder2.AddAttribute(75, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.Mobile = __value, this.ViewModel.BookingAuthorizedUser.Mobile))));
                    __builder2.AddAttribute(76, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => this.ViewModel.BookingAuthorizedUser.Mobile));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(77, "\r\n                ");
                    __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateValidationMessage_2(__builder2, 78, 79, () => this.ViewModel.BookingAuthorizedUser.Mobile);
                    __builder2.AddMarkupContent(80, "\r\n                ");
                    __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateValidationMessage_3(__builder2, 81, 82, () => this.ViewModel.BookingAuthorizedUser.CountryCode);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(83, "\r\n            ");
                    __builder2.OpenElement(84, "div");
                    __builder2.AddAttribute(85, "class", "col-xxl-4 col-lg-6 col-sm-6 mb-4");
                    __builder2.OpenElement(86, "label");
                    __builder2.AddAttribute(87, "class", "input-group form-label ");
                    __builder2.AddContent(88, this.locCommon["emailAddress"]);
                    __builder2.AddContent(89, "  ");
                    __builder2.AddMarkupContent(90, "<span class=\"text-danger pl-1\"> * </span>");
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(91, "\r\n                ");
                    __builder2.OpenComponent<Telerik.Blazor.Components.TelerikTextBox>(92);
                    __builder2.AddAttribute(93, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.locCommon["emailAddress"]));
                    __builder2.AddAttribute(94, "class", "form-control");
                    __builder2.AddAttribute(95, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.ViewModel.IsFormEditatble));
                    __builder2.AddAttribute(96, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.ViewModel.BookingAuthorizedUser.Email));
                    __builder2.AddAttribute(97, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.Email = __value, this.ViewModel.BookingAuthorizedUser.Email))));
                    __builder2.AddAttribute(98, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => this.ViewModel.BookingAuthorizedUser.Email));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(99, "\r\n                ");
                    __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateValidationMessage_4(__builder2, 100, 101, () => this.ViewModel.BookingAuthorizedUser.Email);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(102, "\r\n        ");
                    __builder2.OpenElement(103, "div");
                    __builder2.AddAttribute(104, "class", "row mt-3");
                    __builder2.OpenElement(105, "div");
                    __builder2.AddAttribute(106, "class", "col-xxl-4 col-lg-6 col-sm-6 mb-4");
                    __builder2.OpenElement(107, "label");
                    __builder2.AddAttribute(108, "class", "d-flex");
                    __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateTelerikCheckBox_5(__builder2, 109, 110, "mt-1", 111, this.ViewModel.BookingAuthorizedUser.PickUp, 112, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<bool>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.PickUp = __value, this.ViewModel.BookingAuthorizedUser.PickUp)), 113, () => this.ViewModel.BookingAuthorizedUser.PickUp);
                    if (this.IsIXRATIA)
                    {
                        __builder2.OpenElement(114, "span");
                        __builder2.AddAttribute(115, "class", "pl-2");
                        __builder2.AddContent(116, this.locCommon["pickupUserNC"]);
                        __builder2.CloseElement();
                    }
                    else
                    {
                        __builder2.OpenElement(117, "span");
                        __builder2.AddAttribute(118, "class", "pl-2");
                        __builder2.AddContent(119, this.locCommon["pickupUser"]);
                        __builder2.CloseElement();
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(120, "\r\n            ");
                    __builder2.OpenElement(121, "div");
                    __builder2.AddAttribute(122, "class", "col-xxl-4 col-lg-6 col-sm-6 mb-4");
                    __builder2.OpenElement(123, "label");
                    __builder2.AddAttribute(124, "class", "d-flex");
                    __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateTelerikCheckBox_6(__builder2, 125, 126, "mt-1", 127, this.ViewModel.BookingAuthorizedUser.Delivery, 128, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<bool>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.Delivery = __value, this.ViewModel.BookingAuthorizedUser.Delivery)), 129, () => this.ViewModel.BookingAuthorizedUser.Delivery);
                    if (this.IsIXRATIA)
                    {
                        __builder2.OpenElement(130, "span");
                        __builder2.AddAttribute(131, "class", "pl-2");
                        __builder2.AddContent(132, this.locCommon["deliveryUserNC"]);
                        __builder2.CloseElement();
                    }
                    else
                    {
                        __builder2.OpenElement(133, "span");
                        __builder2.AddAttribute(134, "class", "pl-2");
                        __builder2.AddContent(135, this.locCommon["deliveryUser"]);
                        __builder2.CloseElement();
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    if (this.IsReplacementMobilityServiceSelected.GetValueOrDefault())
                    {
                        __builder2.OpenElement(136, "div");
                        __builder2.AddAttribute(137, "class", "border mt-3");
                        __builder2.OpenElement(138, "div");
                        __builder2.AddAttribute(139, "class", "card-header");
                        __builder2.OpenElement(140, "h6");
                        __builder2.AddContent(141, this.locCommon["user-credentials"]);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(142, "\r\n                ");
                        __builder2.OpenElement(143, "div");
                        __builder2.AddAttribute(144, "class", "card-body tab-pane fade show");
                        __builder2.OpenElement(145, "div");
                        __builder2.AddAttribute(146, "class", "row");
                        __builder2.OpenElement(147, "p");
                        __builder2.OpenElement(148, "b");
                        __builder2.AddContent(149, this.locCommon["personal-identification-credentials"]);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(150, "\r\n                        ");
                        __builder2.OpenElement(151, "div");
                        __builder2.AddAttribute(152, "class", "col-xxl-4 col-md-6 col-sm-6 mb-4");
                        __builder2.OpenElement(153, "label");
                        __builder2.AddAttribute(154, "class", "input-group form-label");
                        __builder2.AddContent(155, this.locCommon["Id-card-type"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(156, "\r\n\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateTelerikDropDownList_7(__builder2, 157, 158, "IDtype", 159, " form-control date-time", 160, this.ViewModel.IDTypes, 161, "DisplayValue", 162, "MetadataValue", 163, this.locCommon["select"], 164, this.ViewModel.IsFormEditatble, 165, this.ViewModel.BookingAuthorizedUser.IDtype, 166, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.IDtype = __value, this.ViewModel.BookingAuthorizedUser.IDtype)), 167, () => this.ViewModel.BookingAuthorizedUser.IDtype);
                        __builder2.AddMarkupContent(168, "\r\n                            <br>\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateValidationMessage_8(__builder2, 169, 170, () => this.ViewModel.BookingAuthorizedUser.IDtype);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(171, "\r\n                        ");
                        __builder2.OpenElement(172, "div");
                        __builder2.AddAttribute(173, "class", "col-xxl-4 col-lg-6 col-sm-6 mb-4");
                        __builder2.OpenElement(174, "label");
                        __builder2.AddContent(175, this.locCommon["Id-card-number"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(176, "\r\n                            ");
                        __builder2.OpenComponent<Telerik.Blazor.Components.TelerikTextBox>(177);
                        __builder2.AddAttribute(178, "Class", "form-control");
                        __builder2.AddAttribute(179, "Id", "IDcardNumber");
                        __builder2.AddAttribute(180, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.locCommon["Id-card-number"]));
                        __builder2.AddAttribute(181, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.ViewModel.IsFormEditatble));
                        __builder2.AddAttribute(182, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.ViewModel.BookingAuthorizedUser.IDcardNumber));
                        __builder2.AddAttribute(183, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.IDcardNumber = __value, this.ViewModel.BookingAuthorizedUser.IDcardNumber))));
                        __builder2.AddAttribute(184, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => this.ViewModel.BookingAuthorizedUser.IDcardNumber));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(185, "\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateValidationMessage_9(__builder2, 186, 187, () => this.ViewModel.BookingAuthorizedUser.IDcardNumber);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(188, "\r\n                        ");
                        __builder2.OpenElement(189, "div");
                        __builder2.AddAttribute(190, "class", "col-xxl-4 col-lg-6 col-sm-6 mb-4");
                        __builder2.OpenElement(191, "label");
                        __builder2.AddContent(192, this.locCommon["date-of-issue"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(193, "\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateTelerikDatePicker_10(__builder2, 194, 195, "form-control", 196, "dd-MM-yyyy", 197, "DateOfIdissue", 198, this.ViewModel.IsFormEditatble, 199, this.ViewModel.BookingAuthorizedUser.DateOfIdissue, 200, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.DateTime>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.DateOfIdissue = __value, this.ViewModel.BookingAuthorizedUser.DateOfIdissue)), 201, () => this.ViewModel.BookingAuthorizedUser.DateOfIdissue);
                        __builder2.AddMarkupContent(202, "\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateValidationMessage_11(__builder2, 203, 204, () => this.ViewModel.BookingAuthorizedUser.DateOfIdissue);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(205, "\r\n                        ");
                        __builder2.OpenElement(206, "div");
                        __builder2.AddAttribute(207, "class", "col-xxl-4 col-lg-6 col-sm-6 mb-4");
                        __builder2.OpenElement(208, "label");
                        __builder2.AddContent(209, this.locCommon["place-of-issue"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(210, "\r\n                            ");
                        __builder2.OpenComponent<Telerik.Blazor.Components.TelerikTextBox>(211);
                        __builder2.AddAttribute(212, "Class", "form-control");
                        __builder2.AddAttribute(213, "Id", "PlaceOfIssue");
                        __builder2.AddAttribute(214, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.locCommon["place-of-issue"]));
                        __builder2.AddAttribute(215, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.ViewModel.IsFormEditatble));
                        __builder2.AddAttribute(216, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.ViewModel.BookingAuthorizedUser.PlaceOfIssue));
                        __builder2.AddAttribute(217, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.PlaceOfIssue = __value, this.ViewModel.BookingAuthorizedUser.PlaceOfIssue))));
                        __builder2.AddAttribute(218, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => this.ViewModel.BookingAuthorizedUser.PlaceOfIssue));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(219, "\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateValidationMessage_12(__builder2, 220, 221, () => this.ViewModel.BookingAuthorizedUser.PlaceOfIssue);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(222, "\r\n                        ");
                        __builder2.OpenElement(223, "div");
                        __builder2.AddAttribute(224, "class", "col-xxl-4 col-lg-6 col-sm-6 mb-4");
                        __builder2.OpenElement(225, "label");
                        __builder2.AddContent(226, this.locCommon["valid-until"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(227, "\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateTelerikDatePicker_13(__builder2, 228, 229, "form-control", 230, "dd-MM-yyyy", 231, "IDvalidUntilDate", 232, this.ViewModel.IsFormEditatble, 233, this.ViewModel.BookingAuthorizedUser.IDvalidUntilDate, 234, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.DateTime>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.IDvalidUntilDate = __value, this.ViewModel.BookingAuthorizedUser.IDvalidUntilDate)), 235, () => this.ViewModel.BookingAuthorizedUser.IDvalidUntilDate);
                        __builder2.AddMarkupContent(236, "\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateValidationMessage_14(__builder2, 237, 238, () => this.ViewModel.BookingAuthorizedUser.IDvalidUntilDate);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(239, "\r\n                    <hr>\r\n                    ");
                        __builder2.OpenElement(240, "div");
                        __builder2.AddAttribute(241, "class", "row pt-4");
                        __builder2.OpenElement(242, "p");
                        __builder2.OpenElement(243, "b");
                        __builder2.AddContent(244, this.locCommon["driver-license-credentials"]);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(245, "\r\n                        ");
                        __builder2.OpenElement(246, "div");
                        __builder2.AddAttribute(247, "class", "col-xxl-4 col-lg-6 col-sm-6 mb-4");
                        __builder2.OpenElement(248, "label");
                        __builder2.AddContent(249, this.locCommon["driver-license-number"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(250, "\r\n                            ");
                        __builder2.OpenComponent<Telerik.Blazor.Components.TelerikTextBox>(251);
                        __builder2.AddAttribute(252, "Class", "form-control");
                        __builder2.AddAttribute(253, "Id", "DrivingLicenceNumber");
                        __builder2.AddAttribute(254, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.locCommon["driver-license-number"]));
                        __builder2.AddAttribute(255, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.ViewModel.IsFormEditatble));
                        __builder2.AddAttribute(256, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.ViewModel.BookingAuthorizedUser.DrivingLicenceNumber));
                        __builder2.AddAttribute(257, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.DrivingLicenceNumber = __value, this.ViewModel.BookingAuthorizedUser.DrivingLicenceNumber))));
                        __builder2.AddAttribute(258, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => this.ViewModel.BookingAuthorizedUser.DrivingLicenceNumber));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(259, "\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateValidationMessage_15(__builder2, 260, 261, () => this.ViewModel.BookingAuthorizedUser.DrivingLicenceNumber);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(262, "\r\n                        ");
                        __builder2.OpenElement(263, "div");
                        __builder2.AddAttribute(264, "class", "col-xxl-4 col-lg-6 col-sm-6 mb-4");
                        __builder2.OpenElement(265, "label");
                        __builder2.AddContent(266, this.locCommon["date-of-issue"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(267, "\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateTelerikDatePicker_16(__builder2, 268, 269, "form-control", 270, "dd-MM-yyyy", 271, "DateOfLicenseIssue", 272, this.ViewModel.IsFormEditatble, 273, this.ViewModel.BookingAuthorizedUser.DateOfLicenseIssue, 274, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.DateTime>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.DateOfLicenseIssue = __value, this.ViewModel.BookingAuthorizedUser.DateOfLicenseIssue)), 275, () => this.ViewModel.BookingAuthorizedUser.DateOfLicenseIssue);
                        __builder2.AddMarkupContent(276, "\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateValidationMessage_17(__builder2, 277, 278, () => this.ViewModel.BookingAuthorizedUser.DateOfLicenseIssue);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(279, "\r\n                        ");
                        __builder2.OpenElement(280, "div");
                        __builder2.AddAttribute(281, "class", "col-xxl-4 col-lg-6 col-sm-6 mb-4");
                        __builder2.OpenElement(282, "label");
                        __builder2.AddAttribute(283, "class", "input-group form-label");
                        __builder2.AddContent(284, this.locCommon["driver-license-class"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(285, "\r\n\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateTelerikDropDownList_18(__builder2, 286, 287, "IDtype", 288, "form-control date-time", 289, this.ViewModel.DriverLicenseClasses, 290, "DisplayValue", 291, "MetadataValue", 292, this.locCommon["select"], 293, this.ViewModel.IsFormEditatble, 294, this.ViewModel.BookingAuthorizedUser.LicenseClass, 295, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.LicenseClass = __value, this.ViewModel.BookingAuthorizedUser.LicenseClass)), 296, () => this.ViewModel.BookingAuthorizedUser.LicenseClass);
                        __builder2.AddMarkupContent(297, "\r\n                            <br>\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateValidationMessage_19(__builder2, 298, 299, () => this.ViewModel.BookingAuthorizedUser.LicenseClass);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(300, "\r\n\r\n                        ");
                        __builder2.OpenElement(301, "div");
                        __builder2.AddAttribute(302, "class", "col-xxl-4 col-lg-6 col-sm-6 mb-4");
                        __builder2.OpenElement(303, "label");
                        __builder2.AddContent(304, this.locCommon["Licensecontroldate"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(305, "\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateTelerikDatePicker_20(__builder2, 306, 307, "form-control", 308, "dd-MM-yyyy", 309, "IDvalidUntilDate", 310, this.ViewModel.IsFormEditatble, 311, this.ViewModel.BookingAuthorizedUser.LicenseControlDate, 312, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.DateTime>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.ViewModel.BookingAuthorizedUser.LicenseControlDate = __value, this.ViewModel.BookingAuthorizedUser.LicenseControlDate)), 313, () => this.ViewModel.BookingAuthorizedUser.LicenseControlDate);
                        __builder2.AddMarkupContent(314, "\r\n                            ");
                        __Blazor.Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers.TypeInference.CreateValidationMessage_21(__builder2, 315, 316, () => this.ViewModel.BookingAuthorizedUser.LicenseControlDate);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                }
            }));
            __builder.CloseComponent();
        }
    }
}
