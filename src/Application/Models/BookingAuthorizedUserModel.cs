/*
 * A person authorized on a booking: contact details, ID card and driving licence data, nullable
 * pick-up and delivery flags, and a notification switch.
 */
namespace Application.Models
{
    public class BookingAuthorizedUserModel : BaseModel
    {
        /// <summary>
        /// Both flags are nullable, so a person can be marked for pick-up, for delivery, for both,
        /// or left unset.
        /// </summary>
        public bool? PickUp { get; set; }
        public bool? Delivery { get; set; }

        /// <summary>
        /// This redeclares Id without new and hides BaseModel.Id, so code that holds this object as
        /// a BaseModel reads and writes a separate Id.
        /// </summary>
        public int Id { get; set; }

        public string UserName { get; set; }

        public string Mobile { get; set; }

        public string UserType { get; set; }

        public int? BookingId { get; set; }

        public string Email { get; set; }

        public DateTime? DateOfIdissue { get; set; }

        public DateTime? IDvalidUntilDate { get; set; }

        public DateTime? DateOfLicenseIssue { get; set; }

        public DateTime? LicenseControlDate { get; set; }

        public string CountryCode { get; set; }

        public string IDtype { get; set; }

        public string IDcardNumber { get; set; }

        public string PlaceOfIssue { get; set; }

        public string DrivingLicenceNumber { get; set; }

        public string LicenseClass { get; set; }

        /// <summary>
        /// This is a plain bool, so it is false unless it is set.
        /// </summary>
        public bool SendUpdateNotification { get; set; }

        public string SectionName { get; set; }
    }
}
