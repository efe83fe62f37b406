/*
 * One chunk of an invoice upload for a replacement-mobility record: file id, name, MIME type,
 * chunk ids, a long Size and raw bytes, plus page and action names.
 */
namespace Application.Models
{
    public class UploadReplacementMobilityInvoiceModel
    {
        public int ReplacementId { get; set; }
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public string FileId { get; set; }
        public string FileName { get; set; }
        public string FileMimeType { get; set; }
        public string ChunkId { get; set; }
        public string OriginalChunkId { get; set; }
        public long Size { get; set; }
        public byte[] ChunkData { get; set; }
    }
}
