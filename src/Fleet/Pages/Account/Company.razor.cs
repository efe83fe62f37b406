/*
 * Renders a read-only company profile page at /company as three cards: general details,
 * headquarters address and bank account details. It reads the page data from CompanyInformation
 * and the loading flag from PageProcessing, both inherited from CompanyBase; this class only reads
 * them and never assigns them. Each render rebuilds the whole tree from their current values.
 * Every label comes from one of the injected string localizers. Every value passes through a
 * StringExtention helper before it is written, and some values are omitted entirely when they are
 * null. The markup is built by hand with RenderTreeBuilder, so the nesting holds only as long as
 * each Open call is matched by a Close call.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Authentication;
using Fleet.Environments;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Resources.Shared;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net.Http;


namespace Fleet.Pages.Account;

/// <summary>
/// The route attribute makes this class a routable page. Because it overrides BuildRenderTree
/// directly, the class has no markup file, and all output comes from the method below.
/// </summary>
[Route("/company")]
public class Company : CompanyBase
{
    /// <summary>
    /// Each localizer is bound to a different resource type, so a key is only found in its own set.
    /// Navigation text comes from this one, shared words such as edit, email and city come from
    /// locCommon, and page-specific captions come from localizer.
    /// </summary>
    [Inject]
    private IStringLocalizer<ResourceNavMenu> locNav { get; set; }

    [Inject]
    private IStringLocalizer<ResourceCommon> locCommon { get; set; }

    [Inject]
    private IStringLocalizer<ResourceMainAccount> localizer { get; set; }

    [Inject]
    private IProductEnvironment ProductEnvironment { get; set; }

    /// <summary>
    /// Returns null for a null input, so the paragraph renders empty. Any other input goes through
    /// NullOrEmptyReturnDash. This lets the address fields, which may come from a missing address
    /// object through ?., reach the helper only when a real string exists. For example, a null
    /// address gives null, while an address with Street "" passes "" to the helper.
    /// </summary>
    private static string DashOrNull(string value)
    {
        return value == null ? null : StringExtention.NullOrEmptyReturnDash(value);
    }

    /// <summary>
    /// Sequence numbers are hard-coded and rise in source order. Blazor's diffing matches frames by
    /// these numbers between renders, so each call site must keep its own constant number, even
    /// inside conditional branches. Renumbering or reusing numbers would break the diff between
    /// successive renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Page heading with breadcrumb and edit link
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "pb-2");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "heading_top_section");
        builder.OpenElement(6, "nav");
        builder.AddAttribute(7, "style", "--bs-breadcrumb-divider:'>';");
        builder.AddAttribute(8, "aria-label", "breadcrumb");
        builder.OpenElement(9, "ol");
        // The breadcrumb divider is set through the CSS variable on the nav element above, so this
        // list only needs Bootstrap breadcrumb classes and the layout classes.
        builder.AddAttribute(10, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
        builder.OpenElement(11, "li");
        builder.AddAttribute(12, "class", "breadcrumb-item");
        builder.AddContent(13, locNav["admin"].Value);
        builder.CloseElement();
        // These raw markup frames only reproduce the whitespace between sibling elements, so the
        // HTML matches a hand-written template. They carry no content.
        builder.AddMarkupContent(14, "\r\n                    ");
        builder.OpenElement(15, "li");
        builder.AddAttribute(16, "class", "breadcrumb-item active");
        builder.AddAttribute(17, "aria-current", "page");
        builder.AddContent(18, localizer["companyinformation"].Value);
        builder.CloseElement();
        // Three closes in a row end the ol, the nav and the heading_top_section div, in that
        // order. The next div then becomes a sibling inside the div opened with sequence 2.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(19, "\r\n        ");
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "row pt-2 align-items-center");
        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "col-12 col-lg-7 col-sm-7");
        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "heading");
        builder.OpenElement(26, "h3");
        builder.AddAttribute(27, "class", "fw-bold mb-0");
        builder.AddContent(28, localizer["companyinformation"].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(29, "\r\n            ");
        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "col-lg-5 col-sm-5 col-12 text-sm-right");
        builder.OpenElement(32, "a");
        // The edit button is a plain link to another route rather than a handler on this
        // component, so editing never changes this component's state directly.
        builder.AddAttribute(33, "href", "/companyinformation");
        builder.AddAttribute(34, "class", "btn btn-green");
        builder.AddContent(35, locCommon["edit"].Value);
        builder.CloseElement();
        builder.CloseElement();
        // These three closes end the row div, the outer div and the section, which completes the
        // heading block before any card is emitted.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // The Loading component is added in addition to the cards, not instead of them. The cards
        // below still render while PageProcessing is true, using whatever CompanyInformation holds
        // at that moment.
        if (PageProcessing)
        {
            builder.OpenComponent<Loading>(36);
            builder.CloseComponent();
        }

        // General company details
        var company = CompanyInformation;
        // This column class gives four columns per row on extra-large screens, two on large,
        // medium and small screens, and one on the smallest.
        const string columnClass = "col-xl-3 col-lg-6 col-md-6 col-sm-6 col-12 mb-sm-3";

        // The general-details card reads company members without a null check, so
        // CompanyInformation must be non-null whenever this component renders. A null value would
        // throw here. In contrast, the address and bank cards below use ?. and tolerate a missing
        // object.
        builder.OpenElement(37, "div");
        builder.AddAttribute(38, "class", "card lh-lg mb-4 mt-4 mt-sm-0");
        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "card-body shadow");
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "mt-3 row");

        builder.OpenElement(43, "div");
        builder.AddAttribute(44, "class", columnClass);
        builder.OpenElement(45, "label");
        builder.AddAttribute(46, "class", "form-label fw-500");
        builder.AddContent(47, locCommon["customerName"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(48, "\r\n                ");
        builder.OpenElement(49, "p");
        // NullOrEmptyReturnDash is called directly here with no null guard. This differs from the
        // address card, where DashOrNull returns null before the helper is reached.
        builder.AddContent(50, StringExtention.NullOrEmptyReturnDash(company.companyName));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(51, "\r\n            ");

        builder.OpenElement(52, "div");
        builder.AddAttribute(53, "class", columnClass);
        builder.OpenElement(54, "label");
        builder.AddAttribute(55, "class", "form-label fw-500");
        builder.AddContent(56, localizer["pricing-model"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(57, "\r\n                ");
        builder.OpenElement(58, "p");
        builder.AddContent(59, StringExtention.NullOrEmptyReturnDash(company.PricingModel));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(60, "\r\n            ");

        builder.OpenElement(61, "div");
        builder.AddAttribute(62, "class", columnClass);
        builder.OpenElement(63, "label");
        builder.AddAttribute(64, "class", "form-label fw-500");
        builder.AddContent(65, localizer["contactPerson"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(66, "\r\n                ");
        builder.OpenElement(67, "p");
        builder.AddContent(68, StringExtention.NullOrEmptyReturnDash(company.ContactPersonName));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(69, "\r\n        \r\n            ");

        builder.OpenElement(70, "div");
        builder.AddAttribute(71, "class", columnClass);
        builder.OpenElement(72, "label");
        builder.AddAttribute(73, "class", "form-label fw-500");
        builder.AddContent(74, locCommon["email"].Value);
        builder.CloseElement();
        // The email paragraph is only emitted when a value exists. A null email leaves the label
        // with no p element at all, rather than an empty paragraph or a dash.
        if (company.companyEmail != null)
        {
            builder.OpenElement(75, "p");
            builder.AddContent(76, StringExtention.MaskEmail(company.companyEmail));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(77, "\r\n            ");

        builder.OpenElement(78, "div");
        builder.AddAttribute(79, "class", columnClass);
        builder.OpenElement(80, "label");
        builder.AddAttribute(81, "class", "form-label fw-500");
        builder.AddContent(82, localizer["telephonenumber"].Value);
        builder.CloseElement();
        // The telephone and mobile blocks follow the same pattern as email. When the number is
        // null, no paragraph is written, and the label stands alone.
        if (company.additionalPhoneNumber != null)
        {
            builder.OpenElement(83, "p");
            // The plus sign goes in as its own text frame, followed by the output of MaskData. The
            // sign is therefore added outside the helper, whatever the helper returns.
            builder.AddContent(84, "+  ");
            builder.AddContent(85, StringExtention.MaskData(company.additionalPhoneNumber));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(86, "\r\n            ");

        builder.OpenElement(87, "div");
        builder.AddAttribute(88, "class", columnClass);
        builder.OpenElement(89, "label");
        builder.AddAttribute(90, "class", "form-label fw-500");
        builder.AddContent(91, locCommon["mobilenumber"].Value);
        builder.CloseElement();
        if (company.mobile != null)
        {
            builder.OpenElement(92, "p");
            builder.AddContent(93, "+ ");
            builder.AddContent(94, StringExtention.MaskData(company.mobile));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(95, "\r\n            ");

        builder.OpenElement(96, "div");
        builder.AddAttribute(97, "class", columnClass);
        builder.OpenElement(98, "label");
        builder.AddAttribute(99, "class", "form-label fw-500");
        builder.AddContent(100, locCommon["moduleType"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(101, "\r\n                ");
        builder.OpenElement(102, "p");
        // ModuleType is the last column of the first row. Like the name, the pricing model and the
        // contact person, it goes through NullOrEmptyReturnDash unguarded.
        builder.AddContent(103, StringExtention.NullOrEmptyReturnDash(company.ModuleType));
        builder.CloseElement();
        builder.CloseElement();

        // These closes end the row, the card-body and the card, in that order, before the
        // headquarters card starts as a sibling.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(104, "\r\n");

        // Headquarters address
        var address = CompanyInformation?.CompanyOfficeAddressDetails;
        // This class is shared by the headquarters and bank cards. It allows up to four columns
        // per row on extra-large screens, three on large screens, two on small screens, and one
        // below that.
        const string addressColumnClass = "col-xl-3 col-lg-4 col-sm-6 col-12 mb-sm-3";

        // Unlike the first card, this card and the bank card put the shadow on the card itself and
        // use a separate card-header for the title.
        builder.OpenElement(105, "div");
        builder.AddAttribute(106, "class", "card lh-lg mb-4 mt-4 mt-sm-0 shadow");
        builder.OpenElement(107, "div");
        builder.AddAttribute(108, "class", "card-header pt-3 pb-3");
        builder.OpenElement(109, "h6");
        builder.AddAttribute(110, "class", "mb-0 heading-6");
        builder.AddContent(111, localizer["headquarteradd"].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(112, "\r\n    ");
        builder.OpenElement(113, "div");
        builder.AddAttribute(114, "class", "card-body");
        builder.OpenElement(115, "div");
        builder.AddAttribute(116, "class", "row");

        builder.OpenElement(117, "div");
        builder.AddAttribute(118, "class", addressColumnClass);
        builder.OpenElement(119, "label");
        builder.AddAttribute(120, "class", "form-label fw-500");
        builder.AddContent(121, localizer["addressname"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(122, "\r\n                ");
        builder.OpenElement(123, "p");
        // If CompanyOfficeAddressDetails is null, address?.BranchName is null, DashOrNull returns
        // null, and the paragraph stays empty. The same applies to every field of this card.
        builder.AddContent(124, DashOrNull(address?.BranchName));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(125, "\r\n            ");

        builder.OpenElement(126, "div");
        builder.AddAttribute(127, "class", addressColumnClass);
        builder.OpenElement(128, "label");
        builder.AddAttribute(129, "class", "form-label fw-500");
        builder.AddContent(130, locCommon["street"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(131, "\r\n                ");
        builder.OpenElement(132, "p");
        builder.AddContent(133, DashOrNull(address?.Street));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(134, "\r\n            ");

        builder.OpenElement(135, "div");
        builder.AddAttribute(136, "class", addressColumnClass);
        builder.OpenElement(137, "label");
        builder.AddAttribute(138, "class", "form-label fw-500");
        builder.AddContent(139, localizer["houseno"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(140, "\r\n                ");
        builder.OpenElement(141, "p");
        builder.AddContent(142, DashOrNull(address?.House));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(143, "\r\n            ");

        builder.OpenElement(144, "div");
        builder.AddAttribute(145, "class", addressColumnClass);
        builder.OpenElement(146, "label");
        builder.AddAttribute(147, "class", "fw-500");
        // The postcode label carries only fw-500. Its markup otherwise matches the other address
        // columns.
        builder.AddContent(148, locCommon["postcode"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(149, "\r\n                ");
        builder.OpenElement(150, "p");
        builder.AddContent(151, DashOrNull(address?.PostCode));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(152, "\r\n            ");

        builder.OpenElement(153, "div");
        builder.AddAttribute(154, "class", addressColumnClass);
        builder.OpenElement(155, "label");
        builder.AddAttribute(156, "class", "form-label fw-500");
        builder.AddContent(157, locCommon["city"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(158, "\r\n                ");
        builder.OpenElement(159, "p");
        builder.AddContent(160, DashOrNull(address?.City));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(161, "\r\n            ");

        builder.OpenElement(162, "div");
        builder.AddAttribute(163, "class", addressColumnClass);
        builder.OpenElement(164, "label");
        builder.AddAttribute(165, "class", "form-label fw-500");
        builder.AddContent(166, locCommon["state"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(167, "\r\n                ");
        builder.OpenElement(168, "p");
        builder.AddContent(169, DashOrNull(address?.State));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(170, "\r\n            ");

        builder.OpenElement(171, "div");
        builder.AddAttribute(172, "class", addressColumnClass);
        builder.OpenElement(173, "label");
        builder.AddAttribute(174, "class", "form-label fw-500");
        builder.AddContent(175, locCommon["country"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(176, "\r\n                ");
        builder.OpenElement(177, "p");
        builder.AddContent(178, DashOrNull(address?.Country));
        builder.CloseElement();
        builder.CloseElement();

        // These three closes end the address row, the card-body and the address card.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(179, "\r\n");

        // Bank account details
        var bank = CompanyInformation?.CompanyBankDetail;

        // The bank card uses mb-5 and pb-4 where the earlier cards use mb-4. This adds space after
        // the last card on the page.
        builder.OpenElement(180, "div");
        builder.AddAttribute(181, "class", "card lh-lg mb-5 pb-4 mt-4 mt-sm-0 shadow");
        builder.OpenElement(182, "div");
        builder.AddAttribute(183, "class", "card-header pt-3 pb-3");
        builder.OpenElement(184, "h6");
        builder.AddAttribute(185, "class", "mb-0 heading-6");
        builder.AddContent(186, localizer["accountDetail"].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(187, "\r\n    ");
        builder.OpenElement(188, "div");
        builder.AddAttribute(189, "class", "card-body");
        builder.OpenElement(190, "div");
        builder.AddAttribute(191, "class", "mt-3 row");

        builder.OpenElement(192, "div");
        // The bank columns reuse addressColumnClass, so both cards lay out their fields in the
        // same grid.
        builder.AddAttribute(193, "class", addressColumnClass);
        builder.OpenElement(194, "label");
        builder.AddAttribute(195, "class", "form-label fw-500");
        builder.AddContent(196, localizer["bankName"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(197, "\r\n                ");
        builder.OpenElement(198, "p");
        // When CompanyBankDetail is null, the ternary writes null and leaves an empty paragraph.
        // Otherwise the bank name goes through NullOrEmptyReturnDash. The guard avoids
        // dereferencing a null bank object.
        builder.AddContent(199, bank == null ? null : StringExtention.NullOrEmptyReturnDash(bank.BankName));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(200, "\r\n            ");

        builder.OpenElement(201, "div");
        builder.AddAttribute(202, "class", addressColumnClass);
        builder.OpenElement(203, "label");
        builder.AddAttribute(204, "class", "form-label fw-500");
        builder.AddContent(205, localizer["bankaddress"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(206, "\r\n                ");
        builder.OpenElement(207, "p");
        // This column is captioned with the bankaddress key, but its value is read from
        // BankAccountNumber.
        builder.AddContent(208, bank == null ? null : StringExtention.NullOrEmptyReturnDash(bank.BankAccountNumber));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(209, "\r\n            ");

        builder.OpenElement(210, "div");
        builder.AddAttribute(211, "class", addressColumnClass);
        builder.OpenElement(212, "label");
        builder.AddAttribute(213, "class", "form-label fw-500");
        builder.AddContent(214, localizer["iBAN"].Value);
        builder.CloseElement();
        // The IBAN, BIC and VAT paragraphs use bank?.X as their guard. A missing bank object and a
        // null field therefore both leave the label with no p element, and MaskBankInfo only ever
        // sees a non-null string.
        if (bank?.IBAN != null)
        {
            builder.OpenElement(215, "p");
            builder.AddContent(216, StringExtention.MaskBankInfo(bank.IBAN));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(217, "\r\n            ");

        builder.OpenElement(218, "div");
        builder.AddAttribute(219, "class", addressColumnClass);
        builder.OpenElement(220, "label");
        builder.AddAttribute(221, "class", "form-label fw-500");
        builder.AddContent(222, localizer["BIC"].Value);
        builder.CloseElement();
        if (bank?.BIC != null)
        {
            builder.OpenElement(223, "p");
            builder.AddContent(224, StringExtention.MaskBankInfo(bank.BIC));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(225, "\r\n            ");

        builder.OpenElement(226, "div");
        builder.AddAttribute(227, "class", addressColumnClass);
        builder.OpenElement(228, "label");
        builder.AddAttribute(229, "class", "form-label fw-500");
        builder.AddContent(230, localizer["vatnumber"].Value);
        builder.CloseElement();
        if (bank?.VATNumber != null)
        {
            builder.OpenElement(231, "p");
            builder.AddContent(232, StringExtention.MaskBankInfo(bank.VATNumber));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(233, "\r\n            ");

        builder.OpenElement(234, "div");
        builder.AddAttribute(235, "class", addressColumnClass);
        builder.OpenElement(236, "label");
        builder.AddAttribute(237, "class", "form-label fw-500");
        builder.AddContent(238, localizer["commercialNumber"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(239, "\r\n                ");
        builder.OpenElement(240, "p");
        // The commercial register number follows the same null-bank ternary as the bank name. It
        // shows an empty paragraph when there is no bank object, and otherwise the output of
        // NullOrEmptyReturnDash.
        builder.AddContent(241, bank == null ? null : StringExtention.NullOrEmptyReturnDash(bank.CommercialRegisterNumber));
        builder.CloseElement();
        builder.CloseElement();

        // These closes end the bank row, the card-body and the bank card, which balances the last
        // elements left open in the method.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
