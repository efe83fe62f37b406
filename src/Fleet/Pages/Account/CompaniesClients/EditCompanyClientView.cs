/*
 * Holds the state for a company-client edit page: the form's request model, lookup lists for
 * dropdowns, dialog and button flags, and the chosen upload files. There are no methods; the lists
 * start empty so bindings can read them before any data loads.
 */
using System.Collections.Generic;
using Application.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Fleet.Pages.Account.CompanyClients
{
    public class EditCompanyClientView
    {
        public bool IsButtonDisabled;
        public bool IsDeleteConfirmDialogVisible { get; set; }
        public EventCallback<bool> UserResponse { get; set; }
        /// <summary>
        /// Starts as a new instance so the form binds to a non-null model.
        /// </summary>
        public CreateCompanyCommandRequestModel CreateCompanyCommandRequest { get; set; } = new();
        public List<MetaDataModel> Cities = new();
        public List<GetStateByCountryIdResponseModel> StateByCountryIdResponse = new();
        public List<CityByCountryIdResponseModel> CityByCountryIdResponse = new();
        public List<MetaDataModel> CountyCodes = new();
        public List<MetaDataModel> ClientType = new();
        public List<MetaDataModel> PricingModels = new();
        /// <summary>
        /// Holds the identifier text "EditCompanyClientBase", not this class's name.
        /// </summary>
        public string PageName = nameof(EditCompanyClientBase);
        /// <summary>
        /// Stays null until files are chosen.
        /// </summary>
        public IReadOnlyList<IBrowserFile>? SelectedFiles;
        public IReadOnlyList<IBrowserFile>? SelectedCommunicationLogoFiles;
        public List<MetaDataModel>? MetaDataList { get; set; }
    }
}
