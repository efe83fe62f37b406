namespace Application.Models
{
    public class MetaDataBaseModel : BaseModel
    {
        public string MetaDataName { get; set; }
    }
}
