/*
 * Code-behind for the component served at /faq; it adds no logic, only injected localizers for two
 * resource sets and a product environment.
 */
using Microsoft.AspNetCore.Components;
using System.Net.Http.Headers;
using Fleet.Resources.Common;
using Microsoft.Extensions.Localization;
using Fleet.Resources.Shared;
using Fleet.Environments;

namespace Fleet.Pages
{
    [Route("/faq")]
    public partial class Faq : ComponentBase
    {
        /// <summary>
        /// Blazor fills injected properties after construction, so they are still null inside a
        /// constructor.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject]
        private IStringLocalizer<ResourceShared> localizer { get; set; }
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }
    }
}
