/*
 * Chooses and switches between two tabs of a client area, "My Clients" and client designations. On
 * initialization, an ActiveTab equal to EnumUserTab.Designation opens the designation tab; any
 * other value, null included, opens My Clients. Each switch method sets one visibility flag true
 * and the other false, and gives "active" to the matching class string and an empty string to the
 * other.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CompanyClients
{
    /// <summary>
    /// Holds a visibility flag and a CSS class string for each of the two tabs.
    /// </summary>
    public class CompanyClinetTabView
    {
        public bool IsMyClients { get; set; }
        public bool IsClientDesignation { get; set; }

        public string IsMyClientsActive { get; set; }
        public string IsClientDesignationActive { get; set; }
    }
    public class CompanyClinetTabBase : ComponentBase
    {
        [Parameter]
        public Int32? ActiveTab { get; set; }

        [Parameter]
        public Int32 ParentCompanyId { get; set; }

        [Parameter]
        public Int32? Id { get; set; }

        [Inject] private ISessionStorageService SessionStorage { get; set; }

        public CompanyClinetTabView ViewModel = new CompanyClinetTabView();

        protected override async Task OnInitializedAsync()
        {
            SetActiveTab();
        }

        private void SetActiveTab()
        {
            // A null ActiveTab is not equal to the enum value, so it falls to the My Clients
            // branch.
            if (ActiveTab == (int)EnumUserTab.Designation)
            {
                ClientDesignations();
            }
            else
            {
                MyClients();
            }
        }

        public void MyClients()
        {
            this.ViewModel.IsClientDesignation = false;
            this.ViewModel.IsMyClients = true;
            this.ViewModel.IsClientDesignationActive = "";
            // The "active" class marks the selected tab's header; the empty string clears it from
            // the other one.
            this.ViewModel.IsMyClientsActive = "active";
        }
        public void ClientDesignations()
        {
            this.ViewModel.IsMyClients = false;
            this.ViewModel.IsClientDesignation = true;
            this.ViewModel.IsMyClientsActive = "";
            this.ViewModel.IsClientDesignationActive = "active";
        }
    }
}
