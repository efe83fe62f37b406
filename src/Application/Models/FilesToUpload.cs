/*
 * Bundles a list of file-upload entries on top of the BaseModel fields.
 */
namespace Application.Models
{
    public class FilesToUpload : BaseModel
    {
        public List<FileUploadDetails> Files { get; set; }
    }
}
