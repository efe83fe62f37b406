using Application.Models;
using Application.Models.RequestModel;
using Fleet.Abstracts;
using Fleet.Constants;
using Fleet.Extensions;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace Fleet.Pages.Account.CarPolicy
{
    public class TyreAndWheelSettingsView
    {
        public bool IsButtonDisabled { get; set; }
        public bool IsChangeServices { get; set; }
        public bool IsChangeEnabled { get; set; }
        public string PageName { get; set; } = nameof(TyreAndWheelSettingsBase);
        public JsonPatchDocument<TyreAndWheelSettingsPatchRequestModel> BasePatchRequest = new();
        public TyreAndWheelSettingsPatchRequestModel TyreAndWheelSettingsPatchRequest { get; set; } = new TyreAndWheelSettingsPatchRequestModel();
        public List<MetaDataModel> RimType = new();
        public List<TyreBrandCategoryResponseModel> TyreBrandCategoryResponse { get; set; } = new List<TyreBrandCategoryResponseModel>();
        public List<MetaDataModel> TyreRunflat = new();
        public List<TyreBrandModel> TyreBrandResponse = new();
        public bool Loader { get; set; } = true;
    }
}
