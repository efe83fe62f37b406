namespace Fleet.Pages.Account.CarPolicy
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Application.Models;
    using Microsoft.AspNetCore.Components;
    using Telerik.Blazor.Components;

    /// <summary>
    /// The Configure Designation Service view.
    /// </summary>
    public class ConfigureDesignationServiceView
    {
        /// <summary>
        /// Gets or sets a value indicating whether Is Confirm-delete Dialog Visible.
        /// </summary>
        public bool IsDeleteConfirmDialogVisible { get; set; } = false;

        /// <summary>
        /// Gets or sets the UserResponse.
        /// </summary>

        public EventCallback<bool> UserResponse { get; set; }
        /// <summary>
        /// Gets or sets the PageName.
        /// </summary>
        public string PageName { get; set; } = nameof(ConfigureClientServicesBase);

        public bool DesignationLoader { get; set; } = false;

        /// <summary>
        /// Gets or sets GetAllCompanyForDropDownResponse.
        /// </summary>
        public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; } = new List<GetAllCompanyForDropDownResponseModel>();

        /// <summary>
        /// Gets or sets PageNumber.
        /// </summary>
        public int PageNumber { get; set; } = 1;

        /// <summary>
        /// Gets or sets PageSize.
        /// </summary>
        public int PageSize { get; set; } = 100;

        /// <summary>
        /// Gets or sets the PageHeader.
        /// </summary>
        public string PageHeader { get; set; } = "create-new-designation";

        /// <summary>
        /// Gets or sets a value indicating whether the component is loading.
        /// </summary>
        public bool ServiceLoader { get; set; } = false;

        /// <summary>
        /// Gets or sets the button is disabled.
        /// </summary>
        public bool IsButtonDisabled { get; set; } = false;

        /// <summary>
        /// Gets or sets the selected Client.
        /// </summary>
        public GetAllCompanyForDropDownResponseModel SelectedClient { get; set; }

        /// <summary>
        /// Gets or sets the selected Client Id name.
        /// </summary>
        public int? SelectedClientId { get; set; } = null;

        /// <summary>
        /// Gets or sets the SaveClientDesignationServiceCommandRequest request.
        /// </summary>
        public SaveClientDesignationServiceCommandRequestModel SaveClientDesignationServiceCommandRequest { get; set; } = new SaveClientDesignationServiceCommandRequestModel();

        /// <summary>
        /// Gets or sets the total number of client record.
        /// </summary>
        public int TotalRecord { get; set; }

        /// <summary>
        /// Gets or sets GetAll Services By CompanyId.
        /// </summary>
        public ObservableCollection<GetAllServicesByCompanyIdResponseModel> GetAllServicesByCompanyIdResponse = new ObservableCollection<GetAllServicesByCompanyIdResponseModel>();

        /// <summary>
        ///Gets or sets a value indicating whether is change Service.
        /// </summary>
        public bool IsChangeServices { get; set; } = false;

        /// <summary>
        /// Gets or sets Selected Service
        /// </summary>
        public IEnumerable<GetAllServicesByCompanyIdResponseModel> SelectedItems { get; set; } = Enumerable.Empty<GetAllServicesByCompanyIdResponseModel>();

        /// <summary>
        /// Gets or sets GetAllServicesByDesignationIdQueryRequest.
        /// </summary>
        public GetAllServicesByDesignationIdQueryRequestModel GetAllServicesByDesignationIdQueryRequest { get; set; } = new GetAllServicesByDesignationIdQueryRequestModel();

        /// <summary>
        /// Gets or sets Telerik Grid.
        /// </summary>

        public TelerikGrid<GetAllServicesByCompanyIdResponseModel> GridRef { get; set; }

        /// <summary>
        /// Gets or sets CompanyDesignation
        /// </summary>
        public List<CompanyDesignationResponseModel> CompanyDesignationResponse { get; set; } = new List<CompanyDesignationResponseModel>();

        /// <summary>
        ///  Gets or sets selected Designation.
        /// </summary>
        public CompanyDesignationResponseModel SelectedDesignation { get; set; }

        /// <summary>
        ///  Gets or sets SelectedDesignationId.
        /// </summary>
        public int? SelectedDesignationId { get; set; } = null;
    }
}
