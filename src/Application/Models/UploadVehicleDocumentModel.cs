/*
 * Describes a vehicle document upload for a vehicle, company and client. It carries single-chunk
 * fields on the model itself and also a list of UploadDetails entries with the same chunk fields,
 * plus the final document name and URL. Only FileName is annotated Required, so validation fails
 * it when null or empty.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class UploadVehicleDocumentModel
    {
        public int Id { get; set; }
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public int VehicleId { get; set; }
        public int CompanyId { get; set; }
        public int ClientId { get; set; }
        public List<UploadDetails> UploadDetails { get; set; }
        public string UploadFileName { get; set; }
        public byte[] ChunkData { get; set; }
        public string OriginalChunkId { get; set; }
        public bool IsCompleted { get; set; }
        public string FileMimeType { get; set; }
        [Required] public string FileName { get; set; }
        public string DocumentName { get; set; }
        public string DocumentUrl { get; set; }
    }
}
