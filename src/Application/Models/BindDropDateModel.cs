/*
 * Holds a drop-off date as unparsed text.
 */
namespace Application.Models
{
    public class BindDropDateModel
    {
        public string DropOffDate { get; set; }
    }
}
