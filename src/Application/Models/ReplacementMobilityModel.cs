/*
 * Rental record tied to a booking: plate, contact number, optional start and end times, renting
 * days, start, end and total mileage, and an invoice URL.
 */
namespace Application.Models
{
    public class ReplacementMobilityModel
    {
        public int Id { get; set; }
        public int BookingId { get; set; }
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public string CarPlateNumber { get; set; }
        public string ContactNumber { get; set; }
        public DateTime? StartDateAndtimeOfRent { get; set; }
        public DateTime? EndDateAndTimeofRent { get; set; }
        /// <summary>
        /// RentingDays and TotalMileage are stored values held beside the dates and mileages, not
        /// computed in this class.
        /// </summary>
        public int? RentingDays { get; set; }
        public int? MileageOnStart { get; set; }
        public int? MileageOnEnd { get; set; }
        public int? TotalMileage { get; set; }
        public string ReplacementMobilityInvoiceUrl { get; set; }
    }
}
