/*
 * Patch payload holding a list of garage category codes and a single code.
 */
namespace Application.Models
{
    public class GarageApplicablesSettingsPatchRequestModel
    {
        public List<string> GarageCategoryCodeList { get; set; }
        public string GarageCategoryCode { get; set; }
    }
}
