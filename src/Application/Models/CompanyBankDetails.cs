/*
 * Company bank details in which only VATNumber is required; the bank name, account, IBAN, BIC and
 * register number may be left empty.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class CompanyBankDetails
    {
        public string BankName { get; set; }
        public string BankAccountNumber { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }
        [Required]
        public string VATNumber { get; set; }
        public string CommercialRegisterNumber { get; set; }
    }
}
