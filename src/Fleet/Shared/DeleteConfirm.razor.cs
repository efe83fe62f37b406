/*
 * Renders a localized delete-confirmation dialog by building a Telerik dialog in code instead of
 * Razor markup. The parent controls display through Visible and gets the user's choice through
 * UserResponse: Cancel reports false and Delete reports true. Neither button hides the dialog, so
 * the parent must set Visible back to false when it handles the response. The title and body come
 * from the shared resource strings, and the button labels come from the common ones.
 */
using Fleet.Constants;
using Fleet.Environments;
using Fleet.Resources.Common;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Fleet.Resources.Shared;

namespace Fleet.Shared
{
    public class DeleteConfirm : ComponentBase
    {
        [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] private IStringLocalizer<ResourceShared> localizer { get; set; }
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }
        /// <summary>
        /// Set by the reference capture at the end of BuildRenderTree, so it stays null until the
        /// first render has completed.
        /// </summary>
        public TelerikDialog dialogRef;
        private string Title { get; set; } = DeleteConfirmation.Title;
        private string Text { get; set; } = DeleteConfirmation.Text;
        /// <summary>
        /// Passed to the dialog as ButtonsLayout; Stretched makes the buttons fill the footer width
        /// by default.
        /// </summary>
        public DialogButtonsLayout SelectedBtnLayout { get; set; } = DialogButtonsLayout.Stretched;

        public class DialogModel
        {
            public string Text { get; set; }
            public DialogButtonsLayout Value { get; set; }
        }

        /// <summary>
        /// Whether do want to display or not dialog popup.
        /// </summary>
        [Parameter]
		public bool Visible { get; set; } = false;

        /// <summary>
        /// User response from dialog popup.
        /// </summary>
        [Parameter]
        public EventCallback<bool> UserResponse { get; set; }


        /// <summary>
        /// User Action from PopUP confirmation.
        /// </summary>
        public async Task UserAction(bool response)
        {
            // Does nothing if the parent bound no handler, because a default EventCallback holds
            // no delegate.
            await UserResponse.InvokeAsync(response);
        }

        /// <summary>
        /// Sequence numbers are fixed literals, unique across the nested fragments, so that
        /// Blazor's diff can match frames between renders; renumbering or reusing them would
        /// confuse that matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikDialog>(0);
            builder.AddAttribute(1, "ButtonsLayout", SelectedBtnLayout);
            builder.AddAttribute(2, "ShowCloseButton", true);
            builder.AddAttribute(3, "Class", "delete-pop");
            builder.AddAttribute(4, "Visible", Visible);
            // Updates only this component's copy of Visible, and the parent's value is applied
            // again the next time the parent renders.
            builder.AddAttribute(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => Visible = value));
            builder.AddAttribute(6, "DialogTitle", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.AddMarkupContent(7, "<div class=\"delete-icon-bg\"><i class='bx bx-trash bx-sm'></i></div>\r\n        ");
                titleBuilder.OpenElement(8, "strong");
                titleBuilder.AddAttribute(9, "class", "text-wrap");
                // If the key is missing, the localizer returns the key name itself rather than
                // failing.
                titleBuilder.AddContent(10, localizer["deletetitle"].Value);
                titleBuilder.CloseElement();
            }));
            builder.AddAttribute(11, "DialogContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.AddContent(12, localizer["deletetext"].Value);
            }));
            builder.AddAttribute(13, "DialogButtons", (RenderFragment)(buttonsBuilder =>
            {
                buttonsBuilder.OpenComponent<TelerikButton>(14);
                // The Cancel button reports false to the parent.
                buttonsBuilder.AddAttribute(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UserAction(false)));
                buttonsBuilder.AddAttribute(16, "ChildContent", (RenderFragment)(cancelBuilder =>
                {
                    cancelBuilder.AddContent(17, locCommon["cancel"].Value);
                }));
                buttonsBuilder.CloseComponent();
                buttonsBuilder.AddMarkupContent(18, "\r\n        ");
                buttonsBuilder.OpenComponent<TelerikButton>(19);
                // The Delete button reports true and is styled as the primary action.
                buttonsBuilder.AddAttribute(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UserAction(true)));
                buttonsBuilder.AddAttribute(21, "ThemeColor", "primary");
                buttonsBuilder.AddAttribute(22, "ChildContent", (RenderFragment)(deleteBuilder =>
                {
                    deleteBuilder.AddContent(23, locCommon["delete"].Value);
                }));
                buttonsBuilder.CloseComponent();
            }));
            // Attributes must come before the reference capture, and it must come before
            // CloseComponent.
            builder.AddComponentReferenceCapture(24, value => dialogRef = (TelerikDialog)value);
            builder.CloseComponent();
        }
    }
}
