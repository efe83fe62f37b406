/*
 * Renders a loading panel by building the render tree by hand. A wrapper div holds an overlay div
 * and a block with an animated image and a paragraph. The image address is the environment's blob
 * storage base URL plus a fixed path, and the paragraph shows the localized "loading" string. Both
 * injected services must resolve before the first render.
 */
using Fleet.Resources.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Fleet.Environments;

namespace Fleet.Shared
{
    public class Loading : ComponentBase
    {
        [Inject]
        IStringLocalizer<ResourceShared> localizer { get; set; }
        [Inject]
        IProductEnvironment ProductEnvironment { get; set; } = default!;
        
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "loading-panel-wrapper");
            __builder.AddMarkupContent(2, "<div class=\"loading-panel-overlay\"></div>\r\n    ");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "loader-img-text");
            __builder.OpenElement(5, "img");
            __builder.AddAttribute(6, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/infinity-loop.gif");
            __builder.AddAttribute(7, "class", "loader-img");
            __builder.CloseElement();
            __builder.AddMarkupContent(8, "\r\n        ");
            __builder.OpenElement(9, "p");
            __builder.AddContent(10, localizer["loading"]);
            // Closes, in order, the paragraph, the image-and-text div and the wrapper div; the img
            // was closed right after its attributes.
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
