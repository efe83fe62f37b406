/*
 * Holds the state for an employee list page: the loaded employees and their total for a Telerik
 * grid, paging defaults, the employee query request, delete-dialog state, and display strings that
 * show or hide the grid and the edit area. It has no behaviour of its own. Every collection and
 * model field starts with a non-null default, so a page can bind to them before any data has
 * loaded.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;


namespace Fleet.Pages.Account.CompanyClients
{
    public class DynamicPricingModeEmployeeListView
    {
        public int tab;

        /// <summary>
        /// Total row count across all pages; the grid needs it separately from the loaded rows to
        /// size its pager.
        /// </summary>
        public int TotalRecord { get; set; }


        /// <summary>
        /// Callback the confirmation dialog invokes with the user's yes or no answer.
        /// </summary>
        public EventCallback<bool> UserResponse { get; set; }
        public bool IsDeleteConfirmDialogVisible { get; set; }
        public int CompanyId { get; set; }


        public List<GetEmployeeResponseModel> GetEmployeeResponse { get; set; } = new List<GetEmployeeResponseModel>();

        public ForgotPasswordModel ForgotPassword = new ForgotPasswordModel();
        public ResendWelcomeEmailModel ResendWelcomeEmail = new ResendWelcomeEmailModel();
        public BaseModel DeleteEmployee { get; set; } = new BaseModel();

        /// <summary>
        /// Paging starts at page 1, with the page size taken from the shared
        /// ConstantVariables.PageSize value.
        /// </summary>
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = ConstantVariables.PageSize;
        public TelerikGrid<GetEmployeeResponseModel> GridRef { get; set; } = new TelerikGrid<GetEmployeeResponseModel>();
        public GetClientEmployeesQueryRequestModel GetClientEmployeesQueryRequest = new GetClientEmployeesQueryRequestModel();
        public String PricingModel = string.Empty;
        public string AspNetUserId = string.Empty;

        public GetEmployeeResponseModel GetEmployeeResponseModel = new GetEmployeeResponseModel();
        public string pageName = "EmployeeInformation";
        public bool PageProcessing = true;
        /// <summary>
        /// CSS display values: at the start the grid shows ("block") and the edit area is hidden
        /// ("none").
        /// </summary>
        public string displayGrid = "block";
        public string displayEditMode = "none";
        public GetEmployeeResponseModel DeleteItem = new GetEmployeeResponseModel();
        public string EmployeeAspnetUserId = string.Empty;
        public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; } = new List<GetAllCompanyForDropDownResponseModel>();
    }
}
