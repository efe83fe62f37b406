/*
 * Holds the view state for the accident reason page: the page name sent with requests, the loading
 * and edit-mode flags, and the reason and damage-type response shown to the user.
 */
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Infrastructure.Wrapper;
using Microsoft.Extensions.Localization;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Newtonsoft.Json;
using Fleet.Services;
using Fleet.Helper;
using Fleet.Constants.CommonProperty;
using Fleet.Constants;
using Application.Models.ResponseModel;
using Application.Models.RequestModel;
using Application.Models;

namespace Fleet.Pages.FleetBookings.AccidentalDamage
{
    public class AccidentReasonView
    {
        public string PageName { get; set; } = nameof(AccidentReasonBase);
        /// <summary>
        /// Starts true, unlike the questionnaire view, so the page shows as loading until something
        /// clears the flag.
        /// </summary>
        public bool Loader { get; set; } = true;
        public bool IsButtonDisabled { get; set; } = false;
        public bool IsChangeServices { get; set; }
        public bool IsChangeEnabled { get; set; } = false;
        public GetAccidentReasonAndDamageTypeResponseModel GetAccidentReasonAndDamageTypeResponse { get; set; } = new ();
        public BaseModel BaseRequest { get; set; } = new();
    }
}
