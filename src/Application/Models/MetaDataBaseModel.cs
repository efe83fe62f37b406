namespace Application.Models
{
    public class MetaDataBaseModel
    {
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public string MetaDataName { get; set; }
    }
}
