/*
 * Two checklists of named, selectable items, one for accessories and one for assessment, plus
 * free-text additional info.
 */
namespace Application.Models
{
    public class GetAllLeasingReturnCheckListResponse
    {
        public List<LeasingReturnCheckList> AccessoriesCheckList { get; set; }
        public List<LeasingReturnCheckList> AssessmentCheckList { get; set; }
        public string CheckListAdditionalInfo { get; set; }
    }
}
