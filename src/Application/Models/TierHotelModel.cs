/*
 * Holds a booking's storage-site contact and address. Annotation validation fails when business
 * name, street, house, post code, city, state or phone is null, empty or whitespace.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class TierHotelModel : BaseModel
    {
        public int BookingId { get; set; }
        public string ContactPerson { get; set; }
        [Required]
        public string BusinessName { get; set; }
        [Required]
        public string Street { get; set; }
        [Required]
        public string House { get; set; }
        [Required]
        public string PostCode { get; set; }
        [Required]
        public string City { get; set; }
        [Required]
        public string State { get; set; }
        public string Country { get; set; }
        [Required]
        public string PhoneNo { get; set; }
        public string StorageNumber { get; set; }
        /// <summary>
        /// Read-only and rebuilt on each read. It trims "Street House" and "PostCode City" and
        /// drops empty parts: Main/5 with no post code or city gives "Main 5", and adding
        /// 12345/Town gives "Main 5, 12345 Town". Country, State and BusinessName are left out.
        /// </summary>
        public string Address => string.Join(", ", new[] { $"{Street} {House}".Trim(), $"{PostCode} {City}".Trim() }.Where(s => s != ""));
    }
}
