using Application.Models;

namespace Fleet.Pages.Account.CarPolicy
{
    /// <summary>
    /// Represents the view model for the LinkExpiryDaysSetting component.
    /// </summary>
    public class LinkExpiryDaysSettingView
    {
        /// <summary>
        /// Gets or sets a value indicating whether the button is disabled.
        /// </summary>
        public bool IsButtonDisabled { get; set; }
        public bool IsChangeServices { get; set; }
        public bool IsChangeEnabled { get; set; }

        public string PageName { get; set; } = "LinkExpiryDaysSettingBase";
        public Microsoft.AspNetCore.JsonPatch.JsonPatchDocument<LinkExpiryDaysRequestModel> BasePatchRequest = new Microsoft.AspNetCore.JsonPatch.JsonPatchDocument<LinkExpiryDaysRequestModel>();
        public LinkExpiryDaysRequestModel LinkExpiryDaysPatchRequest { get; set; } = new LinkExpiryDaysRequestModel();

        /// <summary>
        /// Gets or sets a value indicating whether the data is loading.
        /// </summary>
        public bool Loader { get; set; } = true;
    }
}
