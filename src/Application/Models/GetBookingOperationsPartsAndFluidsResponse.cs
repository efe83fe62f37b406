/*
 * Groups a booking's service operations: booked services, a single inspection service, parts and
 * fluids, additional services and their additional operations.
 */
namespace Application.Models
{
    public class GetBookingOperationsPartsAndFluidsResponse
    {
        public List<ServiceOperation> BookingServices { get; set; }
        public ServiceOperation InspectionService { get; set; }
        public List<PartsAndFluids> ServicePartsAndFluids { get; set; }
        public List<ServiceOperation> AdditionalServices { get; set; }
        public List<AdditionalServiceOperations> AdditionalServiceOperations { get; set; }
    }
}
