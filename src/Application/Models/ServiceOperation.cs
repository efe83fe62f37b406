/*
 * One service operation with a description, optional labour time and an inspection-service flag.
 */
namespace Application.Models
{
    public class ServiceOperation
    {
        public string ServiceName { get; set; }
        public string Description { get; set; }
        public decimal? LabourTime { get; set; }
        public bool IsInspectionService { get; set; }
    }
}
