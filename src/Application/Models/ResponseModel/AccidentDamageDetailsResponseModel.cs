/*
 * Carries a booking's accident-damage details back to the caller: the car's identity and mileage,
 * when and where the accident happened, and its media grouped in lists under string keys.
 */
namespace Application.Models.ResponseModel
{
    public class AccidentDamageDetailsResponseModel : BaseModel
    {
        public int BookingId { get; set; }
        public string LicensePlateNnumber { get; set; }
        public string Vin { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public int? Mileage { get; set; }
        public DateTime? AccidentDateTime { get; set; }
        public string DescriptionOrAddress { get; set; }
        public Dictionary<string, List<BookingMedia>> BookingMedias { get; set; }
    }
}
