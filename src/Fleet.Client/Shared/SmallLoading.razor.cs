using Microsoft.AspNetCore.Components;

namespace Fleet.Shared
{
    public class SmallLoading : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<div class=\"small-loading\"><span class=\"spinner-border spinner-border-sm\"></span></div>");
        }
    }
}
