using Application.Models;

namespace Fleet.StateManagement
{
    /// <summary>
    /// Hands the invoice chosen in the invoices list on to the invoice details.
    /// </summary>
    public class StateContainerService
    {
        public GetAllCompanyInvoiceResponseModel Value { get; private set; }

        public event Action OnStateChange;

        public void SetValue(GetAllCompanyInvoiceResponseModel value)
        {
            Value = value;
            OnStateChange?.Invoke();
        }
    }
}
