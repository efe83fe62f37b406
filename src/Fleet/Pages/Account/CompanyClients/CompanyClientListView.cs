/*
 * Holds the mutable state for a paged, deletable list of company clients: paging values, loading
 * and dialog flags, the query request, the fetched rows and a grid reference. It has no behaviour
 * of its own.
 */
using System.Collections.Generic;
using Application.Models;
using AntDesign.TableModels;
using Azure.Core;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CompanyClients
{
    public class CompanyClientListView
    {
        #region Variables

        /// <summary>
        ///  CompanyClient List Variables
        /// </summary>
        public string PageName = "CompaniesList";
        /// <summary>
        /// Paging starts at page one, and PageSize takes its default from a shared constant.
        /// </summary>
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = ConstantVariables.PageSize;
        public int TotalRecord { get; set; }
        public bool Loader = false;
        public bool IsDeleteConfirmDialogVisible { get; set; } = false;
        public bool IsButtonDisabled;
        public GetAllCompanyClientsResponseModel DeleteCompanyClient { get; set; }
        public EventCallback<bool> UserResponse { get; set; }
        /// <summary>
        /// This and the list below are created at construction, so callers can set request fields
        /// or read the rows before the first load without a null check.
        /// </summary>
        public GetClientsByCompanyQueryRequestModel GetClientsByCompanyQueryRequest { get; set; }
        = new GetClientsByCompanyQueryRequestModel();
        public List<GetAllCompanyClientsResponseModel> GetAllCompanyClientsResponse { get; set; }
        = new List<GetAllCompanyClientsResponseModel>();
        /// <summary>
        /// Stays null until a grid component assigns it.
        /// </summary>
        public TelerikGrid<GetAllCompanyClientsResponseModel> GridRef { get; set; }
        #endregion
    }
}
