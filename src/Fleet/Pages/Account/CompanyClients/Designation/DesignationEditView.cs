/*
 * Holds the state for a designation edit screen: a busy flag, a loading flag that starts true,
 * header and page name strings, and the request model to fill in.
 */
using Application.Models;
namespace Fleet.Pages.Account.CompanyClients.Designation
{
    public class DesignationEditView
    {
        public bool IsButtonDisabled { get; set; }

        public bool Loader = true;

        public string PageHeader { get; set; } = "create-new-designation";

        public string PageName = "DesignationEditBase";

        public CreateCompanyDesignationCommandRequestModel CreateCompanyDesignationCommandRequest = new CreateCompanyDesignationCommandRequestModel();
    }
}
