/*
 * A summary of a booking found by its number: status code, a pending-approval flag, employee, car
 * model, plate, and the booked services as one string.
 */
namespace Application.Models
{
    public class BookingByNumberResponseModel
    {
        public int Id { get; set; }
        public string StatusCode { get; set; }
        public bool IsAdditionalWorkApprovalPending { get; set; }
        public string EmployeeName { get; set; }
        public string CarModel { get; set; }
        public string LicensePlateNumber { get; set; }
        public string ServicesBooked { get; set; }
    }
}
