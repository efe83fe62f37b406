/*
 * A document path with an optional upload timestamp.
 */
namespace Application.Models
{
    public class GetCheckListDocumentResponse
    {
        public string DocumentPath { get; set; }
        public DateTime? UploadedOn { get; set; }
    }
}
