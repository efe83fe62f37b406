/*
 * A response that holds only the AdditionalText string.
 */
namespace Application.Models
{
    public class AdhocServiceTypeResponseModel
    {

        public string AdditionalText { get; set; }
    }
}
