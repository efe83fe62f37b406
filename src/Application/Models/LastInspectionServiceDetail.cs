/*
 * An optional last inspection date with the inspection service name.
 */
namespace Application.Models
{
    public class LastInspectionServiceDetail
    {
        public DateTime? LastInspectionDate { get; set; }
        public string LastInspectionServiceName { get; set; }
    }
}
