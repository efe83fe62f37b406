using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Application.Models;
using Microsoft.AspNetCore.JsonPatch;

namespace Fleet.Pages.Account.CarPolicy
{
    public class AddEditServicesView
    {
        public int TotalRecord { get; set; }

        public bool IsButtonDisabled { get; set; }

        public bool IsChangeEnabled { get; set; }

        public bool IsChangeServices { get; set; }

        public bool Loader = true;

        public bool InvoiceLoader = true;

        public string PageName = "DesignationEditBase";

        public int PageNumber { get; set; } = 1;

        public int PageSize { get; set; } = 100;

        public string PageHeader { get; set; } = "create-new-designation";

        public SaveClientServicesCommandRequestModel SaveClientServicesCommandRequest { get; set; } = new SaveClientServicesCommandRequestModel();

        public ObservableCollection<GetAllServicesByCompanyIdResponseModel> GetAllServicesByCompanyIdResponse = new ObservableCollection<GetAllServicesByCompanyIdResponseModel>();

        public CompanyCartValueSettingPatchRequestModel CompanyCartValueSettingPatchRequest { get; set; } = new CompanyCartValueSettingPatchRequestModel();

        public IEnumerable<GetAllServicesByCompanyIdResponseModel> SelectedItems { get; set; } = Enumerable.Empty<GetAllServicesByCompanyIdResponseModel>();

        public JsonPatchDocument<CompanyCartValueSettingPatchRequestModel> BasePatchRequest = new JsonPatchDocument<CompanyCartValueSettingPatchRequestModel>();

        public GetAllGlobalServicesQueryRequestModel GetAllGlobalServicesQueryRequest { get; set; } = new GetAllGlobalServicesQueryRequestModel();
    }
}
