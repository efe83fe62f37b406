/*
 * Holds the state for the designation list page: the loader flag, paging values, loaded rows and
 * total count, delete dialog visibility, grid reference and query request.
 */
using Application.Models;
using Fleet.Constants.CommonProperty;
using Telerik.Blazor.Components;
using Microsoft.AspNetCore.Components;
using Blazored.SessionStorage;

namespace Fleet.Pages.Account.CompanyClients.Designation
{
    public class DesignationListView
    {
        /// <summary>
        /// Starts true, so the page shows as loading until data arrives.
        /// </summary>
        public bool Loader = true;
        public string PageName = "DesignationListBase";
        public TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        public EventCallback<bool> UserResponse { get; set; }
        public bool IsDeleteConfirmDialogVisible { get; set; }
        /// <summary>
        /// Total count for the grid's pager, which can exceed the rows held in
        /// CompanyDesignationResponse.
        /// </summary>
        public int TotalRecord { get; set; } = 0;

        /// <summary>
        /// Paging is 1-based, and the page size comes from a shared constant.
        /// </summary>
        public int PageNumber = 1;

        public int PageSize = ConstantVariables.PageSize;

        public List<CompanyDesignationResponseModel> CompanyDesignationResponse = new List<CompanyDesignationResponseModel>();

        public CreateCompanyDesignationCommandRequestModel CreateCompanyDesignationCommandRequest = new CreateCompanyDesignationCommandRequestModel();

        public GetCompanyDesignationByCompanyIdQueryRequestModel GetCompanyDesignationByCompanyIdQueryRequest { get; set; } = new GetCompanyDesignationByCompanyIdQueryRequestModel();

        public TelerikGrid<CompanyDesignationResponseModel> GridRef { get; set; } = new TelerikGrid<CompanyDesignationResponseModel>();

        public string Url { get; set; }
    }
}
