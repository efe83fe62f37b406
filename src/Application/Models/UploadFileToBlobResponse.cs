/*
 * Lists the uploaded files returned by a blob upload.
 */
namespace Application.Models
{
    public class UploadFileToBlobResponse
    {
        public List<string> UploadedFiles { get; set; }
    }
}
