/*
 * One garage entry for a listing. It holds identity and address fields, an optional distance and
 * total price, time slots with per-slot selection and CSS state, and services with prices. It also
 * carries several display strings for selection, active state and show-more or show-less text.
 */
namespace Application.Models
{
    public class GarageListModel
    {
        public string GarageAspNetId { get; set; }
        public string CompanyName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        /// <summary>
        /// Distance is nullable, so an entry can have no distance value.
        /// </summary>
        public double? Distance { get; set; }
        public string LogoUrl { get; set; }
        public string SelectedGarage { get; set; }
        public string SelectionText { get; set; }

        public string PostalCode { get; set; }

        public decimal? TotalPrice { get; set; }

        public List<TimeSlot> TimeSlot { get; set; }

        public List<SlotSelectedAndCSS> SlotSelectedAndCSS { get; set; }

        public List<GetCompanyServiceAndPriceModel> GarageServices { get; set; }

        public string PageName { get; set; }

        public string ActiveGarage { get; set; }

        public string ShowMore { get; set; }

        public string ShowLess { get; set; }
    }
}
