/*
 * Request naming a metadata set, plus page and action name strings.
 */
namespace Application.Models
{
    public class MetaDataBaseModel : BaseModel
    {
        public string MetaDataName { get; set; }

        public string PageName { get; set; }

        public string ActionName { get; set; }
    }
}
