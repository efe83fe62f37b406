/*
 * Holds the data for a personal profile: manager and company models, one office address plus a
 * list of addresses, and metadata lists for ID types and license classes. Every member starts as
 * an empty instance, so reads before loading find empty objects, not null.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Security.Claims;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    public class PersonalProfileView
    {
        public MyFleetManagerModel FleetManager { get; set; } = new MyFleetManagerModel();
        public FleetCompanyModel FleetCompany { get; set; } = new FleetCompanyModel();

        public OfficeAddresses OfficeAddresses { get; set; } = new OfficeAddresses();
        public List<OfficeAddresses> getOfficeAddresses { get; set; } = new List<OfficeAddresses>();
        /// <summary>
        /// These two lists are public fields rather than properties.
        /// </summary>
        public List<MetaDataModel> IDTypes = new List<MetaDataModel>();

        public List<MetaDataModel> DriverLicenseClasses = new();
    }
}
