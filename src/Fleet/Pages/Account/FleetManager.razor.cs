/*
 * Holds mutable state for a paged grid of fleet managers: loading flag, paging values with
 * defaults, the result list and total count, the edited manager, lookup lists and request models.
 */
using System.Collections.Generic;
using Application.Models;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    public class ManagerListView
    {
        public bool Loader { get; set; }
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 100;
        /// <summary>
        /// Stays null until assigned, unlike the other lists, which start empty.
        /// </summary>
        public List<FleetManagerModel>? GetAllManagerResponse { get; set; }
        public int TotalRecord { get; set; } = 0;
        public List<CompanyAddressModel> CompanyAddresssInformation { get; set; } = new();
        public FleetManagerModel FleetManager { get; set; } = new();
        public List<MetaDataModel> CountyCodes = new List<MetaDataModel>();
        public ForgotPasswordModel ForgotPassword = new ForgotPasswordModel();
        public ResendWelcomeEmailModel ResendWelcomeEmail = new ResendWelcomeEmailModel();

        /// <summary>
        /// Starts as a new grid instance, so it is never null before assignment.
        /// </summary>
        public TelerikGrid<FleetManagerModel> GridRef { get; set; } = new TelerikGrid<FleetManagerModel>();
    }
}
