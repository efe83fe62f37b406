/*
 * Renders the reminder-settings form as a hand-built Blazor render tree on top of
 * ReminderSettingsBase, which holds all the state and handlers used here. The tree has a
 * breadcrumb header, then either a loading indicator or a card with Save and Close actions. That
 * card holds three inner cards: the reminder-code choice with read-only data-source details, a
 * day-and-month picker, and three reminder rows of week count plus recipient flags. Inputs read
 * base-class fields and write back through ValueChanged callbacks, so each change updates the base
 * state and re-renders the component. IsFromCarPolicy hides the breadcrumb and heading, and
 * PageProcessing stops rendering after the header.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Application.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Configuration
{
    /// <summary>
    /// Adds only rendering and injected localizers. Every field, flag and handler the tree reads
    /// (serviceCode, SelectedDate, FirstFrequency, EditService, UpdateReminderSettings and the
    /// rest) is inherited, so changing what the form edits means changing ReminderSettingsBase too.
    /// </summary>
    public class ReminderSettings : ReminderSettingsBase
    {
        /// <summary>
        /// locCommon supplies labels shared across pages (configuration, save, close, select) and
        /// localizer supplies this page's keys. Every lookup reads .Value so the tree gets plain
        /// text, which AddContent then HTML-encodes.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Microsoft.Extensions.Localization.IStringLocalizer<global::Fleet.Resources.Common.ResourceCommon> locCommon { get; set; }
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Microsoft.Extensions.Localization.IStringLocalizer<global::Fleet.Resources.Configuration.ResourceMainConfiguration> localizer { get; set; }
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Fleet.Environments.IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Inserted with AddMarkupContent so the span is parsed as HTML; passed to AddContent the
        /// tags would show as literal text. The same marker follows each required label: reminder
        /// code, value type and all three reminder rows.
        /// </summary>
        private const string RequiredMarker = "<span class=\"form-label text-danger\"> * </span>";
        /// <summary>
        /// Gives the plain, display-only employee checkboxes the same look as the Telerik
        /// checkboxes next to them.
        /// </summary>
        private const string ReminderCheckboxClass = "mb-1 k-checkbox telerik-blazor k-rounded-md k-checkbox-md";

        /// <summary>
        /// Every frame takes a literal sequence number that Blazor's diff uses to match frames
        /// between renders, so each call site keeps a fixed number and numbers rise in source
        /// order. When a conditional block is skipped its numbers are simply absent, which the diff
        /// accepts. Each Open call needs a matching Close in nesting order, or the tree is
        /// malformed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Breadcrumb header
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "pb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class");
            // With IsFromCarPolicy true the breadcrumb is left out, but the outer section and div
            // still render empty, so the pb-2 padding remains.
            if (!IsFromCarPolicy)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "heading_top_section");
                builder.OpenElement(6, "nav");
                // Sets Bootstrap's breadcrumb divider variable so the two items are separated by
                // '>' rather than the default divider.
                builder.AddAttribute(7, "style", "--bs-breadcrumb-divider:'>';");
                builder.AddAttribute(8, "aria-label", "breadcrumb");
                builder.OpenElement(9, "ol");
                builder.AddAttribute(10, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
                builder.OpenElement(11, "li");
                builder.AddAttribute(12, "class", "breadcrumb-item");
                // The first item is plain text with no link; the active item names this page and
                // uses the same key as the card heading below.
                builder.AddContent(13, locCommon["configuration"].Value);
                builder.CloseElement();
                // Whitespace text nodes; between inline elements such as these items or the two
                // buttons they produce the visible gap, so dropping them changes spacing.
                builder.AddMarkupContent(14, "\r\n                        ");
                builder.OpenElement(15, "li");
                builder.AddAttribute(16, "class", "breadcrumb-item active");
                builder.AddAttribute(17, "aria-current", "page");
                builder.AddContent(18, localizer["remindersettings"].Value);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            // These two closes balance the section and div opened before the breadcrumb branch.
            // They run before the PageProcessing check so the early return below leaves no element
            // open.
            builder.CloseElement();
            builder.CloseElement();

            // While PageProcessing is true only the header and a Loading component render. None of
            // the form exists in the tree then, so its Telerik components are created anew once
            // processing ends.
            if (PageProcessing)
            {
                builder.OpenComponent<Fleet.Shared.Loading>(19);
                builder.CloseComponent();
                return;
            }

            // Card header with title and actions
            builder.OpenElement(20, "div");
            // Everything from here down renders only when PageProcessing is false.
            builder.AddAttribute(21, "class", "card shadow mt-3");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "card-header");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "row pt-2 align-items-center");
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "col-lg-6 col-sm-6 col-12");
            // The titled heading with its back arrow is hidden under IsFromCarPolicy too; the
            // empty column still renders, so the Save and Close column keeps the right half of the
            // row.
            if (!IsFromCarPolicy)
            {
                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "heading");
                builder.OpenElement(30, "h3");
                builder.AddAttribute(31, "class", "fw-bold mb-0");
                builder.OpenElement(32, "a");
                // The back arrow calls CancleReminder, the same handler as the Close button. A
                // callback created with this as receiver re-renders this component after the
                // handler finishes.
                builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancleReminder));
                builder.AddAttribute(34, "class", "text-green mr-2");
                builder.AddMarkupContent(35, "<i class=\"bx bxs-left-arrow-circle bx-sm cursor-pointer\"></i>");
                builder.CloseElement();
                builder.AddContent(36, " ");
                builder.AddContent(37, localizer["remindersettings"].Value);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(38, "\r\n                ");
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "col-sm-6 text-right");
            builder.OpenElement(41, "button");
            builder.AddAttribute(42, "type", "submit");
            // Save runs UpdateReminderSettings from the base class; what it checks or stores is
            // decided there, not in this markup.
            builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UpdateReminderSettings));
            builder.AddAttribute(44, "class", "btn btn-green");
            builder.AddContent(45, locCommon["save"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(46, "\r\n                    ");
            builder.OpenElement(47, "button");
            builder.AddAttribute(48, "type", "submit");
            // Close runs CancleReminder, the same handler as the heading's back arrow, so both
            // exits behave alike.
            builder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancleReminder));
            builder.AddAttribute(50, "class", "btn btn-border");
            builder.AddContent(51, locCommon["close"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(52, "\r\n        ");

            // Card body
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "card-body");
            builder.OpenElement(55, "div");
            // Outer card body; its single row holds the three inner cards (detail, custom date,
            // frequency), which are closed together at the end of the method.
            builder.AddAttribute(56, "class", "row");

            // Reminder detail
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "card shadow mt-3");
            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "card-header");
            builder.OpenElement(61, "h6");
            builder.AddContent(62, localizer["reminderDetail"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(63, "\r\n                    ");
            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "card-body");
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "row");
            builder.OpenElement(68, "div");
            builder.AddAttribute(69, "class", "col-xl-5 col-md-6 mb-4");
            builder.OpenElement(70, "label");
            builder.AddAttribute(71, "class", "fw-500");
            builder.AddContent(72, localizer["Reminderfor"].Value);
            builder.AddContent(73, " ");
            builder.AddMarkupContent(74, RequiredMarker);
            builder.CloseElement();
            builder.AddMarkupContent(75, "\r\n                                ");
            // Reminder-code picker over serviceReminderCodes. TextField and ValueField name
            // ServiceReminderCode properties by string, so renaming ServiceName or ServiceCode
            // there breaks the list without a compile error. Enabled follows EditService, letting
            // the base lock the choice.
            builder.OpenComponent<TelerikDropDownList<ServiceReminderCode, string>>(76);
            builder.AddAttribute(77, "Class", "form-control bg-white date-time z-index-1");
            builder.AddAttribute(78, "Enabled", EditService);
            builder.AddAttribute(79, "DefaultText", locCommon["select"].Value);
            builder.AddAttribute(80, "Data", serviceReminderCodes);
            builder.AddAttribute(81, "TextField", "ServiceName");
            builder.AddAttribute(82, "ValueField", "ServiceCode");
            // Value is bound one way. A new selection goes to SelectServiceCode rather than being
            // stored here, so the dropdown shows whatever serviceCode holds after that method
            // runs. Any field meant to follow the code has to be updated there, since this markup
            // only reads typeOfDataSource and description.
            builder.AddAttribute(83, "Value", serviceCode);
            // ValueExpression tells the component which member it is bound to, for field
            // identification and validation; it is the hand-written part of what @bind-Value would
            // generate.
            builder.AddAttribute(84, "ValueExpression", (Expression<Func<string>>)(() => serviceCode));
            builder.AddAttribute(85, "ValueChanged", EventCallback.Factory.Create<string>(this, code => SelectServiceCode(code)));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(86, "\r\n                            ");
            builder.OpenElement(87, "div");
            builder.AddAttribute(88, "class", "col-xl-6 col-md-6 mb-4");
            builder.OpenElement(89, "label");
            builder.AddAttribute(90, "class", "fw-500");
            builder.AddContent(91, localizer["typeofdatasource"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(92, "\r\n                                ");
            // Display only: disabled is added with no value, which renders it as present, and
            // there is no change handler, so typeOfDataSource changes only through base-class
            // code.
            builder.OpenElement(93, "input");
            builder.AddAttribute(94, "type", "text");
            builder.AddAttribute(95, "disabled");
            builder.AddAttribute(96, "value", typeOfDataSource);
            builder.AddAttribute(97, "class", "form-control");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(98, "\r\n                            ");
            builder.OpenElement(99, "div");
            builder.AddAttribute(100, "class", "col-xl-11 col-md-12");
            builder.OpenElement(101, "label");
            builder.AddAttribute(102, "class", "fw-500");
            builder.AddContent(103, localizer["datasourcedescription"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(104, "\r\n                                ");
            // Also display only: description is written into the textarea's value attribute and
            // never read back.
            builder.OpenElement(105, "textarea");
            builder.AddAttribute(106, "type", "text");
            builder.AddAttribute(107, "row", "2");
            builder.AddAttribute(108, "disabled");
            builder.AddAttribute(109, "value", description);
            builder.AddAttribute(110, "class", "form-control");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(111, "\r\n                ");

            // Custom date selection
            builder.OpenElement(112, "div");
            builder.AddAttribute(113, "class", "card mt-4 shadow");
            // Visibility of the whole card comes from displayCustomDate being written into an
            // inline display style. Hidden this way, the card and its two dropdowns stay in the
            // render tree and keep their bound values.
            builder.AddAttribute(114, "style", "display:" + displayCustomDate);
            builder.OpenElement(115, "div");
            builder.AddAttribute(116, "class", "card-header");
            builder.OpenElement(117, "h6");
            builder.AddContent(118, localizer["Selectvalue"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(119, "\r\n                    ");
            builder.OpenElement(120, "div");
            builder.AddAttribute(121, "class", "card-body");
            builder.OpenElement(122, "div");
            builder.AddAttribute(123, "class", "row");
            builder.OpenElement(124, "div");
            builder.AddAttribute(125, "class", "col-xxl-8 col-xl-8 col-md-12 ");
            builder.OpenElement(126, "label");
            builder.AddAttribute(127, "class", "fw-500");
            builder.AddContent(128, localizer["Choosevaluetype"].Value);
            builder.AddContent(129, " ");
            builder.AddMarkupContent(130, RequiredMarker);
            builder.CloseElement();
            builder.AddMarkupContent(131, "\r\n                                ");
            builder.OpenElement(132, "div");
            builder.AddAttribute(133, "class", "row");
            builder.OpenElement(134, "div");
            builder.AddAttribute(135, "class", "col-sm-6 col-5 mb-2");
            // Day picker over DataSourceDate pairs, storing Key in SelectedDate and showing Value
            // as text; a pair with Key 5 and Value 5 stores 5 and shows 5. The int? value type
            // lets null mean nothing is chosen, which shows the selectDay default text.
            builder.OpenComponent<TelerikDropDownList<KeyValuePair<int, int>, int?>>(136);
            builder.AddAttribute(137, "Data", DataSourceDate);
            builder.AddAttribute(138, "TextField", "Value");
            builder.AddAttribute(139, "ValueField", "Key");
            builder.AddAttribute(140, "DefaultText", localizer["selectDay"].Value);
            builder.AddAttribute(141, "Class", "form-control date-time");
            builder.AddAttribute(142, "Value", SelectedDate);
            // Assigned directly. No check in this markup ties the day to the chosen month, so
            // SelectedDate takes whatever key is picked.
            builder.AddAttribute(143, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => SelectedDate = value));
            builder.AddAttribute(144, "ValueExpression", (Expression<Func<int?>>)(() => SelectedDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(145, "\r\n                                    ");
            builder.OpenElement(146, "div");
            builder.AddAttribute(147, "class", "col-sm-6 col-7");
            // Month picker: DataSourceMonth pairs an int key, stored in SelectedMonth, with a
            // string label, so the shown text can differ from the stored number.
            builder.OpenComponent<TelerikDropDownList<KeyValuePair<int, string>, int?>>(148);
            builder.AddAttribute(149, "Data", DataSourceMonth);
            builder.AddAttribute(150, "TextField", "Value");
            builder.AddAttribute(151, "ValueField", "Key");
            builder.AddAttribute(152, "DefaultText", localizer["selectMonth"].Value);
            builder.AddAttribute(153, "Class", "form-control date-time");
            builder.AddAttribute(154, "Value", SelectedMonth);
            builder.AddAttribute(155, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => SelectedMonth = value));
            builder.AddAttribute(156, "ValueExpression", (Expression<Func<int?>>)(() => SelectedMonth));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(157, "\r\n                ");

            // Reminder frequency
            builder.OpenElement(158, "div");
            builder.AddAttribute(159, "class", "card mt-4 shadow");
            builder.OpenElement(160, "div");
            builder.AddAttribute(161, "class", "card-header");
            builder.OpenElement(162, "h6");
            builder.AddContent(163, localizer["selectfrequency"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(164, "\r\n                    ");
            builder.OpenElement(165, "div");
            builder.AddAttribute(166, "class", "card-body");

            // First reminder
            builder.OpenElement(167, "div");
            builder.AddAttribute(168, "class", "row mb-3");
            builder.OpenElement(169, "label");
            builder.AddAttribute(170, "class", "fw-500");
            builder.AddContent(171, localizer["firstreminder"].Value);
            builder.AddContent(172, " ");
            builder.AddMarkupContent(173, RequiredMarker);
            builder.CloseElement();
            builder.AddMarkupContent(174, "\r\n                            ");
            builder.OpenElement(175, "div");
            builder.AddAttribute(176, "class", "col-xl-3 col-lg-4 col-sm-4 mb-2  d-flex");
            // Week count for the first reminder. Min and Max limit what the box accepts to 1
            // through 52 weeks, but a value assigned in code is not checked here, and the int?
            // type lets a cleared box leave FirstFrequency null.
            builder.OpenComponent<TelerikNumericTextBox<int?>>(177);
            builder.AddAttribute(178, "Min", (int?)1);
            builder.AddAttribute(179, "Max", (int?)52);
            builder.AddAttribute(180, "Class", "form-control mb-2");
            builder.AddAttribute(181, "Width", "100px");
            builder.AddAttribute(182, "Value", FirstFrequency);
            builder.AddAttribute(183, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => FirstFrequency = value));
            builder.AddAttribute(184, "ValueExpression", (Expression<Func<int?>>)(() => FirstFrequency));
            builder.CloseComponent();
            builder.AddMarkupContent(185, "\r\n                                ");
            builder.OpenElement(186, "label");
            builder.AddAttribute(187, "class", "pt-1 pl-2");
            builder.AddContent(188, localizer["weeks"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(189, "\r\n                            ");
            builder.OpenElement(190, "div");
            builder.AddAttribute(191, "class", "col-xl-9 col-lg-8 col-sm-8 pt-1");
            builder.OpenElement(192, "label");
            builder.AddAttribute(193, "class", "mr-4 mr-md-2 mr-lg-4 fw-500");
            // The employee flag is shown but not editable: a plain disabled input with checked
            // bound to FirstReminderEmployee and no change handler, so only base-class code sets
            // it. The Class attribute acts as class because HTML attribute names are
            // case-insensitive.
            builder.OpenElement(194, "input");
            builder.AddAttribute(195, "type", "checkbox");
            builder.AddAttribute(196, "checked", FirstReminderEmployee);
            builder.AddAttribute(197, "Class", ReminderCheckboxClass);
            builder.AddAttribute(198, "disabled");
            builder.CloseElement();
            builder.AddMarkupContent(199, "\r\n                                    ");
            builder.AddContent(200, localizer["Sendtoemployee"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(201, "\r\n                                ");
            builder.OpenElement(202, "label");
            builder.AddAttribute(203, "class", "fw-500");
            // The manager flag is the editable one; this bool? TelerikCheckBox writes each change
            // straight back to FirstReminderManager.
            builder.OpenComponent<TelerikCheckBox<bool?>>(204);
            builder.AddAttribute(205, "Class", "mb-1");
            builder.AddAttribute(206, "Value", FirstReminderManager);
            builder.AddAttribute(207, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => FirstReminderManager = value));
            builder.AddAttribute(208, "ValueExpression", (Expression<Func<bool?>>)(() => FirstReminderManager));
            builder.CloseComponent();
            builder.AddMarkupContent(209, "\r\n                                    ");
            builder.AddContent(210, localizer["sendtomanager"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(211, "\r\n\r\n                        ");

            // Second reminder
            builder.OpenElement(212, "div");
            builder.AddAttribute(213, "class", "row mb-3");
            builder.OpenElement(214, "label");
            builder.AddAttribute(215, "class", "fw-500");
            builder.AddContent(216, localizer["secondreminder"].Value);
            builder.AddContent(217, " ");
            builder.AddMarkupContent(218, RequiredMarker);
            builder.CloseElement();
            builder.AddMarkupContent(219, "\r\n                            ");
            builder.OpenElement(220, "div");
            builder.AddAttribute(221, "class", "col-xl-3 col-lg-4 col-sm-4 mb-2  d-flex");
            builder.OpenComponent<TelerikNumericTextBox<int?>>(222);
            builder.AddAttribute(223, "Min", (int?)1);
            builder.AddAttribute(224, "Max", (int?)52);
            builder.AddAttribute(225, "Class", "form-control mb-2");
            builder.AddAttribute(226, "Width", "100px");
            builder.AddAttribute(227, "Value", SecondFrequency);
            builder.AddAttribute(228, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => SecondFrequency = value));
            builder.AddAttribute(229, "ValueExpression", (Expression<Func<int?>>)(() => SecondFrequency));
            builder.CloseComponent();
            builder.AddMarkupContent(230, "\r\n                                ");
            builder.OpenElement(231, "label");
            builder.AddAttribute(232, "class", "pt-1 pl-2");
            builder.AddContent(233, localizer["weeks"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(234, "\r\n                            ");
            builder.OpenElement(235, "div");
            builder.AddAttribute(236, "class", "col-xl-9 col-lg-8 col-sm-8 pt-1");
            builder.OpenElement(237, "label");
            builder.AddAttribute(238, "class", "mr-4 mr-md-2 mr-lg-4 fw-500");
            builder.OpenElement(239, "input");
            builder.AddAttribute(240, "type", "checkbox");
            builder.AddAttribute(241, "checked", SecondReminderEmployee);
            builder.AddAttribute(242, "Class", ReminderCheckboxClass);
            builder.AddAttribute(243, "disabled");
            builder.CloseElement();
            builder.AddMarkupContent(244, "\r\n\r\n                                    ");
            builder.AddContent(245, localizer["Sendtoemployee"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(246, "\r\n                                ");
            builder.OpenElement(247, "label");
            builder.AddAttribute(248, "class", "fw-500");
            builder.OpenComponent<TelerikCheckBox<bool?>>(249);
            builder.AddAttribute(250, "Class", "mb-1");
            builder.AddAttribute(251, "Value", SecondReminderManager);
            builder.AddAttribute(252, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => SecondReminderManager = value));
            builder.AddAttribute(253, "ValueExpression", (Expression<Func<bool?>>)(() => SecondReminderManager));
            builder.CloseComponent();
            builder.AddMarkupContent(254, "\r\n\r\n                                    ");
            builder.AddContent(255, localizer["sendtomanager"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(256, "\r\n                        ");

            // Third reminder
            builder.OpenElement(257, "div");
            builder.AddAttribute(258, "class", "row ");
            builder.OpenElement(259, "label");
            builder.AddAttribute(260, "class", "fw-500");
            builder.AddContent(261, localizer["thirdreminder"].Value);
            builder.AddContent(262, " ");
            builder.AddMarkupContent(263, RequiredMarker);
            builder.CloseElement();
            builder.AddMarkupContent(264, "\r\n                            ");
            builder.OpenElement(265, "div");
            builder.AddAttribute(266, "class", "col-xl-3 col-lg-4 col-sm-4 mb-2 d-flex");
            // Nothing in this markup orders the three week counts against each other; each box
            // enforces only its own range of 1 to 52.
            builder.OpenComponent<TelerikNumericTextBox<int?>>(267);
            builder.AddAttribute(268, "Min", (int?)1);
            builder.AddAttribute(269, "Max", (int?)52);
            builder.AddAttribute(270, "Class", "form-control mb-2");
            builder.AddAttribute(271, "Width", "100px");
            builder.AddAttribute(272, "Value", ThirdFrequency);
            builder.AddAttribute(273, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ThirdFrequency = value));
            builder.AddAttribute(274, "ValueExpression", (Expression<Func<int?>>)(() => ThirdFrequency));
            builder.CloseComponent();
            builder.AddMarkupContent(275, "\r\n                                ");
            builder.OpenElement(276, "label");
            builder.AddAttribute(277, "class", "pt-1 pl-2");
            builder.AddContent(278, localizer["weeks"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(279, "\r\n                            ");
            builder.OpenElement(280, "div");
            builder.AddAttribute(281, "class", "col-xl-9 col-lg-8 col-sm-8 pt-1");
            builder.OpenElement(282, "label");
            builder.AddAttribute(283, "class", "mr-4 mr-md-2 mr-lg-4 fw-500");
            builder.OpenElement(284, "input");
            builder.AddAttribute(285, "type", "checkbox");
            builder.AddAttribute(286, "checked", ThirdReminderEmployee);
            builder.AddAttribute(287, "Class", ReminderCheckboxClass);
            builder.AddAttribute(288, "disabled");
            builder.CloseElement();
            builder.AddMarkupContent(289, "\r\n\r\n                                    ");
            builder.AddContent(290, localizer["Sendtoemployee"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(291, "\r\n                                ");
            builder.OpenElement(292, "label");
            builder.AddAttribute(293, "class", "fw-500");
            builder.OpenComponent<TelerikCheckBox<bool?>>(294);
            builder.AddAttribute(295, "Class", "mb-1");
            builder.AddAttribute(296, "Value", ThirdReminderManager);
            builder.AddAttribute(297, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => ThirdReminderManager = value));
            builder.AddAttribute(298, "ValueExpression", (Expression<Func<bool?>>)(() => ThirdReminderManager));
            builder.CloseComponent();
            builder.AddMarkupContent(299, "\r\n                                    ");
            builder.AddContent(300, localizer["sendtomanager"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Closes, innermost first: the frequency card body, the frequency card, the outer body
            // row, the outer card body, and the outer card opened at the start of the form.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
#pragma warning restore 1591
