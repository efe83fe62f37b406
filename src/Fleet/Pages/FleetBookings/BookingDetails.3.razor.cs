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
        void RenderWheelCollectionPopup(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "relative min-height-card");
            if (loadingWheelPopup)
            {
                builder.OpenComponent<SmallLoading>(2);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "row");

                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "col-xl-4 col-md-6 mb-3");
                builder.OpenElement(7, "label");
                builder.AddContent(8, localizer["Wheeltype"].Value);
                builder.CloseElement();
                builder.AddMarkupContent(9, "<br>\n");
                Expression<Func<string>> tyreProfileExpression = () => ViewModel.BookingModel.TyreProfile;
                builder.OpenComponent<TelerikDropDownList<MetaDataModel, string>>(10);
                builder.AddAttribute(11, "Id", "TyreProfile");
                builder.AddAttribute(12, "Class", "cw-480 custom-input date-time form-control");
                builder.AddAttribute(13, "Data", TyreProfiles);
                builder.AddAttribute(14, "TextField", "DisplayValue");
                builder.AddAttribute(15, "ValueField", "MetadataValue");
                builder.AddAttribute(16, "DefaultText", locCommon["select"].Value);
                builder.AddAttribute(17, "Value", ViewModel.BookingModel.TyreProfile);
                builder.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
                {
                    ViewModel.BookingModel.TyreProfile = value;
                }));
                builder.AddAttribute(19, "ValueExpression", tyreProfileExpression);
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(20, "\n");

                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "col-xxl-4 col-xl-4 col-md-6 mb-3 ");
                builder.OpenElement(23, "label");
                builder.AddContent(24, localizer["Wheellocationtype"].Value);
                builder.CloseElement();
                builder.AddMarkupContent(25, "\n");
                Expression<Func<string>> wheelLocationTypeExpression = () => ViewModel.BookingModel.WheelLocationType;
                builder.OpenComponent<TelerikDropDownList<MetaDataModel, string>>(26);
                builder.AddAttribute(27, "Id", "TyreProfile");
                builder.AddAttribute(28, "Class", "cw-480 custom-input date-time form-control");
                builder.AddAttribute(29, "Data", WheelLocation);
                builder.AddAttribute(30, "TextField", "DisplayValue");
                builder.AddAttribute(31, "ValueField", "MetadataValue");
                builder.AddAttribute(32, "Value", ViewModel.BookingModel.WheelLocationType);
                builder.AddAttribute(33, "ValueExpression", wheelLocationTypeExpression);
                builder.AddAttribute(34, "ValueChanged", EventCallback.Factory.Create<string>(this, (string wheelLocationType) => GetWheelLocationType(wheelLocationType)));
                builder.AddAttribute(35, "DefaultText", locCommon["select"].Value);
                builder.CloseComponent();
                builder.CloseElement();

                if (!string.IsNullOrEmpty(ViewModel.BookingModel.WheelLocationType) && ViewModel.BookingModel.WheelLocationType.ToLower() == "ronyahotel")
                {
                    builder.OpenElement(36, "div");
                    builder.AddAttribute(37, "class", "col-xxl-3 col-xl-4 col-md-6 mb-3 ");
                    builder.OpenElement(38, "label");
                    builder.AddContent(39, localizer["dranerixStorageNumber"].Value);
                    builder.CloseElement();
                    if (!string.IsNullOrEmpty(ViewModel.BookingModel.StorageNumber))
                    {
                        Expression<Func<string>> storageNumberExpression = () => ViewModel.BookingModel.StorageNumber;
                        builder.OpenComponent<TelerikTextBox>(40);
                        builder.AddAttribute(41, "Class", "custom-input date-time form-control");
                        builder.AddAttribute(42, "Enabled", false);
                        builder.AddAttribute(43, "Placeholder", localizer["dranerixStorageNumber"].Value);
                        builder.AddAttribute(44, "Value", ViewModel.BookingModel.StorageNumber);
                        builder.AddAttribute(45, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
                        {
                            ViewModel.BookingModel.StorageNumber = value;
                        }));
                        builder.AddAttribute(46, "ValueExpression", storageNumberExpression);
                        builder.CloseComponent();
                    }
                    else
                    {
                        builder.AddMarkupContent(47, "<p>-</p>");
                    }
                    builder.CloseElement();

                    builder.OpenElement(48, "div");
                    builder.AddAttribute(49, "class", "col-12 mt-3 b-3");
                    foreach (var hotelAddres in wheelHotelModels)
                    {
                        if (ViewModel.BookingModel.WheelLocationId == hotelAddres.Id)
                        {
                            builder.OpenElement(50, "label");
                            builder.AddAttribute(51, "class", "w-100 shadow p-3 d-flex align-items-center");
                            builder.AddAttribute(52, "for", "inlineRadio1");
                            builder.OpenElement(53, "button");
                            builder.AddAttribute(54, "type", "button");
                            builder.AddAttribute(55, "class", "btn btn-radio btn-select selected");
                            builder.AddAttribute(56, "name", "r-2");
                            builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => selecedHotelAddress(hotelAddres.Id)));
                            builder.CloseElement();
                            builder.AddMarkupContent(58, "\n");
                            builder.OpenElement(59, "span");
                            builder.AddAttribute(60, "class", "car-name pl-1");
                            builder.AddContent(61, hotelAddres.WheelHotelName);
                            builder.AddContent(62, ", +");
                            builder.AddContent(63, hotelAddres.PhoneNo);
                            builder.AddContent(64, ", ");
                            builder.AddContent(65, hotelAddres.Address);
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                        else
                        {
                            builder.OpenElement(66, "label");
                            builder.AddAttribute(67, "class", "w-100 shadow p-3 d-flex align-items-center");
                            builder.AddAttribute(68, "for", "inlineRadio1");
                            builder.OpenElement(69, "button");
                            builder.AddAttribute(70, "type", "button");
                            builder.AddAttribute(71, "class", "btn btn-radio btn-select");
                            builder.AddAttribute(72, "name", "r-2");
                            builder.AddAttribute(73, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => selecedHotelAddress(hotelAddres.Id)));
                            builder.CloseElement();
                            builder.AddMarkupContent(74, "\n");
                            builder.OpenElement(75, "span");
                            builder.AddAttribute(76, "class", "car-name pl-1");
                            builder.AddContent(77, hotelAddres.WheelHotelName);
                            builder.AddContent(78, ", +");
                            builder.AddContent(79, hotelAddres.PhoneNo);
                            builder.AddContent(80, ", ");
                            builder.AddContent(81, hotelAddres.Address);
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                    }
                    builder.CloseElement();
                    builder.AddMarkupContent(82, "\n");

                    builder.OpenElement(83, "div");
                    builder.AddAttribute(84, "class", "col-12 text-right mt-3");
                    builder.OpenElement(85, "a");
                    builder.AddAttribute(86, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, popupWheelColletionSave));
                    builder.AddAttribute(87, "class", "btn btn-green");
                    builder.AddContent(88, localizer["confirm"].Value);
                    builder.CloseElement();
                    builder.AddMarkupContent(89, "\n");
                    builder.OpenElement(90, "a");
                    builder.AddAttribute(91, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, popupWheelColletionClose));
                    builder.AddAttribute(92, "class", "btn btn-border");
                    builder.AddContent(93, locCommon["close"].Value);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else if (!string.IsNullOrEmpty(ViewModel.BookingModel.WheelLocationType) && ViewModel.BookingModel.WheelLocationType.ToLower() == "tirehotel")
                {
                    if (checkTierHotel)
                    {
                        builder.OpenElement(94, "div");
                        builder.AddAttribute(95, "class", "col-12");
                        if (tierHotelModel != null && !string.IsNullOrEmpty(tierHotelModel.BusinessName))
                        {
                            builder.OpenElement(96, "label");
                            builder.AddContent(97, localizer["Addressforwheel"].Value);
                            builder.CloseElement();
                            builder.AddMarkupContent(98, "\n");

                            builder.OpenElement(99, "div");
                            builder.AddAttribute(100, "class", "row align-items-center shadow m-1 p-2");
                            builder.OpenElement(101, "div");
                            builder.AddAttribute(102, "class", "col-lg-9");
                            builder.OpenElement(103, "div");
                            builder.AddAttribute(104, "class", "row");
                            builder.OpenElement(105, "div");
                            builder.AddAttribute(106, "class", "col-xl-12");
                            builder.AddContent(107, tierHotelModel.BusinessName);
                            builder.AddContent(108, ", +");
                            builder.AddContent(109, tierHotelModel.PhoneNo);
                            builder.AddContent(110, ", ");
                            builder.AddContent(111, tierHotelModel.Address);
                            builder.CloseElement();
                            builder.AddMarkupContent(112, "\n");
                            builder.OpenElement(113, "div");
                            builder.AddAttribute(114, "class", "col-xl-12");
                            if (!string.IsNullOrEmpty(tierHotelModel.StorageNumber))
                            {
                                builder.OpenElement(115, "span");
                                builder.AddAttribute(116, "class", "fw-500");
                                builder.AddContent(117, localizer["wheelStorageNumber"].Value);
                                builder.AddContent(118, ": ");
                                builder.CloseElement();
                                builder.AddContent(119, tierHotelModel.StorageNumber);
                            }
                            builder.CloseElement();
                            builder.CloseElement();
                            builder.CloseElement();
                            builder.AddMarkupContent(120, "\n");

                            builder.OpenElement(121, "div");
                            builder.AddAttribute(122, "class", "col-lg-3 text-right");
                            builder.OpenElement(123, "button");
                            builder.AddAttribute(124, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UpdateTierHotel));
                            builder.AddAttribute(125, "class", "btn fill-icon fill-green-icon");
                            builder.AddAttribute(126, "id", "hover-tooltip");
                            builder.AddAttribute(127, "title", locCommon["edit"].Value);
                            builder.AddMarkupContent(128, "<i class=\"bx bxs-pencil\"></i>");
                            builder.CloseElement();
                            builder.AddMarkupContent(129, "\n");
                            builder.OpenElement(130, "button");
                            builder.AddAttribute(131, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteTierHotel));
                            builder.AddAttribute(132, "class", "btn fill-icon fill-red-icon ml-2");
                            builder.AddAttribute(133, "id", "hover-tooltip");
                            builder.AddAttribute(134, "title", locCommon["delete"].Value);
                            builder.AddMarkupContent(135, "<i class=\"bx bx-trash\"></i>");
                            builder.CloseElement();
                            builder.CloseElement();
                            builder.CloseElement();
                            builder.AddMarkupContent(136, "\n");

                            builder.OpenElement(137, "div");
                            builder.AddAttribute(138, "class", "text-right mt-4");
                            builder.OpenElement(139, "a");
                            builder.AddAttribute(140, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, popupWheelColletionSave));
                            builder.AddAttribute(141, "class", "btn btn-green");
                            builder.AddContent(142, localizer["confirm"].Value);
                            builder.CloseElement();
                            builder.AddMarkupContent(143, "\n");
                            builder.OpenElement(144, "a");
                            builder.AddAttribute(145, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, popupWheelColletionClose));
                            builder.AddAttribute(146, "class", "btn btn-border");
                            builder.AddContent(147, locCommon["close"].Value);
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                        else
                        {
                            builder.OpenElement(148, "a");
                            builder.AddAttribute(149, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddTierAddress));
                            builder.OpenElement(150, "div");
                            builder.AddAttribute(151, "class", "cursor-pointer w-100 add-new-address h-25 shadow p-3");
                            builder.AddMarkupContent(152, "<i class=\"ri-add-circle-fill ri-lg mr-2\"></i> ");
                            builder.AddContent(153, localizer["Addaddress"].Value);
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(154, "div");
                        builder.AddAttribute(155, "class", "fixed-height");
                        builder.OpenComponent<TierHotel>(156);
                        builder.AddAttribute(157, "EditTier", EditTier);
                        builder.AddAttribute(158, "BookingId", BookingId);
                        builder.AddAttribute(159, "CloseTeir", EventCallback.Factory.Create(this, CloseTeir));
                        builder.CloseComponent();
                        builder.CloseElement();
                    }
                }
                else
                {
                    builder.OpenElement(160, "div");
                    builder.AddAttribute(161, "class", "col-12 text-right mt-3");
                    builder.OpenElement(162, "a");
                    builder.AddAttribute(163, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, popupWheelColletionSave));
                    builder.AddAttribute(164, "class", "btn btn-green");
                    builder.AddContent(165, localizer["confirm"].Value);
                    builder.CloseElement();
                    builder.AddMarkupContent(166, "\n");
                    builder.OpenElement(167, "a");
                    builder.AddAttribute(168, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, popupWheelColletionClose));
                    builder.AddAttribute(169, "class", "btn btn-border");
                    builder.AddContent(170, locCommon["close"].Value);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        void RenderServiceApproval(RenderTreeBuilder builder, object context)
        {
            var model = context as ServicesDetails;
            if (!model.DisableApproveRejectButton)
            {
                Expression<Func<bool?>> isApprovedExpression = () => model.IsApproved;
                if (ViewModel?.BookingModel?.StatusCode == "Awaiting approval" && ViewModel.getServiceSummaryModel?.ServiceDetails?.IsServiceApprovalPending == true)
                {
                    builder.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(0);
                    builder.AddAttribute(1, "Data", ServiceApprove);
                    builder.AddAttribute(2, "TextField", "Key");
                    builder.AddAttribute(3, "ValueField", "Value");
                    builder.AddAttribute(4, "LabelPosition", RadioGroupLabelPosition.After);
                    builder.AddAttribute(5, "Layout", RadioGroupLayout.Horizontal);
                    builder.AddAttribute(6, "OnChange", EventCallback.Factory.Create<object>(this, () => OnChangeHandler(model)));
                    builder.AddAttribute(7, "Value", model.IsApproved);
                    builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value =>
                    {
                        model.IsApproved = value;
                    }));
                    builder.AddAttribute(9, "ValueExpression", isApprovedExpression);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(10);
                    builder.AddAttribute(11, "Data", ServiceApprove);
                    builder.AddAttribute(12, "TextField", "Key");
                    builder.AddAttribute(13, "ValueField", "Value");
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
