/*
 * Booking header for an invoice: booking and invoice numbers, client, plate, vehicle make, model
 * and variant, and optional invoice creation and booking dates.
 */
namespace Application.Models
{
    public class InvoiceBookingDetails
    {
        public string BookingNo { get; set; }
        public string ClientName { get; set; }
        public string CarPlateNumber { get; set; }
        public string VehicleMake { get; set; }
        public string VehicleModel { get; set; }
        public string VehicleVariant { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime? InvoiceCreationDate { get; set; }
        public DateTime? BookingDate { get; set; }
    }
}
