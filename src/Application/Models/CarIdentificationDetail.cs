/*
 * A vehicle identification record: a string Id, NatCode, make, model range, type, trim level,
 * Start and End as strings, a nullable Kw, Fuel and Trans.
 */
namespace Application.Models
{
    public class CarIdentificationDetail
    {
        public string Id { get; set; }
        public string NatCode { get; set; }
        public string Make { get; set; }
        public string ModelRange { get; set; }
        public string Type { get; set; }
        public string TrimLevel { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        public int? Kw { get; set; }
        public string Fuel { get; set; }
        public string Trans { get; set; }
    }
}
