using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Application.Models;
using Fleet.Constants;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Blazored.SessionStorage;
using Fleet.Services.Interface;
using Fleet.Helper;
using Fleet.StateManagement;
using Fleet.Resources.Common;
using Microsoft.Extensions.Localization;
using System.Collections.Generic;
using Infrastructure.Managers;

namespace Fleet.Pages.Account
{
    /// <summary>
    /// The company base
    /// </summary>
    /// <seealso cref="Microsoft.AspNetCore.Components.ComponentBase" />
    public class CompanyBase : ComponentBase
    {
        [Inject] public IServices ApiServices { get; set; }

        /// <summary>
        /// The company identifier
        /// </summary>
        protected int CompanyId;
        /// <summary>
        /// Gets or sets the company service
        /// </summary>
        [Inject] private ICompanyService CompanyService { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }

        [Inject] public ILogger<CompanyBase> Logger { get; set; }

        /// <summary>
        /// Gets or sets the display helper.
        /// </summary>
        /// <value>
        /// The display helper.
        /// </value>
        protected DisplayHelper DisplayHelper { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        [Inject]
        private GlobalValueState ValueStateManagement { get; set; }

        /// <summary>
        /// Initializes the asynchronous.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            this.DisplayHelper = new DisplayHelper(LocalizerComman);
            int companyId = await SessionStorage.GetItemAsync<int>("CompanyId");
            CompanyId = companyId;
            await Load();
        }

        /// <summary>
        /// The company information
        /// </summary>
        public FleetCompanyModel CompanyInformation { get; set; } = new FleetCompanyModel();
        public OfficeAddresses CompanyAddress { get; set; } = new OfficeAddresses();
        /// <summary>
        /// The page processing
        /// </summary>
        protected bool PageProcessing = true;
        /// <summary>
        /// The asp net identifier
        /// </summary>
        private string AspNetId = string.Empty;
        private string pageName = "Company";
        /// <summary>
        /// The base model
        /// </summary>
        private BaseModel baseModel = new BaseModel();

        /// <summary>
        /// Loads this instance.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                PageProcessing = true;
                await GetCompanyInfoById();
            }
            catch (System.Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    nameof(Load),
                    new { CompanyId }.ToJson());

                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        protected async Task GetCompanyInfoById()
        {
            try
            {
                if (CompanyId > 0)
                {
                    baseModel.PageName = pageName;
                    baseModel.ActionName = "GetCompanyInfoById";
                    var companyInfoResult = await CompanyService.GetById<FleetCompanyModel>(baseModel, CompanyId);
                    CompanyInformation = companyInfoResult.Data;
                    if (CompanyInformation.CompanyBankDetail == null)
                    {
                        CompanyInformation.CompanyBankDetail = new CompanyBankDetails();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    nameof(GetCompanyInfoById),
                    new { CompanyId, CompanyInformation, CompanyAddress }.ToJson());

                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
        }
    }



    /// <summary>
    /// The company details view class
    /// </summary>
    public class CompanyDetailsView
    {
        /// <summary>
        /// Gets or sets the MetaDataList.
        /// </summary>
        /// <value>
        /// The MetaDataList.
        /// </value>
        public List<MetaDataModel> MetaDataList { get; set; }

        /// <summary>
        /// Gets or sets the company information.
        /// </summary>
        /// <value>
        /// The company information.
        /// </value>
        public FleetCompanyModel CompanyInformation { get; set; } = new FleetCompanyModel();

        /// <summary>
        /// The state by country identifier response
        /// </summary>
        public List<GetStateByCountryIdResponseModel> StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();

        /// <summary>
        /// The city by country identifier response
        /// </summary>
        public List<CityByCountryIdResponseModel> CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
        public List<MetaDataModel> PricingModels = new List<MetaDataModel>();
    }
}
