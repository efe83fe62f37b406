/*
 * One named checklist item with a plain selected flag.
 */
namespace Application.Models
{
    public class LeasingReturnCheckList
    {
        public string Name { get; set; }
        public bool IsSelected { get; set; }
    }
}
