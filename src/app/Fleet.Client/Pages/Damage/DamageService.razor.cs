/*
 * Renders the damage portal page in one of three states, chosen from state inherited from
 * DamageServiceBase: a small loading indicator while Loader is set, an iframe showing the portal
 * model's Link once one exists, and otherwise a localized message. Loader is checked first, so
 * while it is set no link is shown.
 */
using Fleet.Constants;
using Fleet.Resources.Common;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Fleet.Environments;
using Fleet.Shared;

namespace Fleet.Pages.Damage;

[Layout(typeof(ThirdPartyMainLayout))]
[Microsoft.AspNetCore.Components.Route("/damageservice")]
public class DamageService : DamageServiceBase
{
    [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }
    [Inject] private IProductEnvironment ProductEnvironment { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (Loader)
        {
            __builder.OpenComponent<SmallLoading>(0);
            __builder.CloseComponent();
        }
        else if (getDamagePortalModel != null && !string.IsNullOrEmpty(getDamagePortalModel.Link))
        {
            // Each sequence number is a fixed literal tied to its place in the code, and the
            // render diff uses these numbers to match elements between renders, so keep them
            // unique and stable when editing.
            __builder.OpenElement(1, "iframe");
            __builder.AddAttribute(2, "width", "100%");
            __builder.AddAttribute(3, "class", "damage-iframe");
            __builder.AddAttribute(4, "src", getDamagePortalModel.Link);
            __builder.AddAttribute(5, "frameborder", "0");
            __builder.AddAttribute(6, "allowfullscreen");
            __builder.CloseElement();
        }
        else
        {
            // Reached when the model is null or its Link is null or empty.
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "container");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "row p-0 align-items-center");
            __builder.OpenElement(11, "div");
            __builder.AddAttribute(12, "class", "col-6 ");
            __builder.AddContent(13, locCommon["vehicleNotFound"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
