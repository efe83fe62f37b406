/*
 * Page and action names, which the services pass along with each API call, plus an id.
 */
namespace Application.Models
{
    public class BaseModel
    {
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public int Id { get; set; }
    }
}
