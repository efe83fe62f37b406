/*
 * One spreadsheet import record: file name, status, uploader and upload time, issue and record
 * counts, and URLs for the spreadsheet and its error output.
 */
namespace Application.Models
{
    public class UserVehicleExcelImportResponseModel
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string Status { get; set; }
        public string UploadedBy { get; set; }
        public DateTime? UploadedDate { get; set; }
        public int IssueFound { get; set; }
        public int TotalRecords { get; set; }
        public string ExcelUrl { get; set; }
        public string ErrorUrl { get; set; }
    }
}
