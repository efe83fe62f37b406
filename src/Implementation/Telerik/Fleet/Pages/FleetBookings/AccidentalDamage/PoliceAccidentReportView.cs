/*
 * Holds the state for a police accident report page: the fetched report response, loader and
 * button flags, note photos, accepted upload extensions and a booking-number folder name, with
 * defaults set so the collections and models start non-null.
 */
using Application.Models;
using Application.Models.ResponseModel;
using System.Collections.Generic;

namespace Fleet.Pages.FleetBookings.AccidentalDamage;
public class PoliceAccidentReportView
{
    public string PageName { get; set; } = "PoliceAccidentReportBase";
    public GetPoliceReportAccidentResponseModel GetPoliceReportAccidentResponse { get; set; } = new GetPoliceReportAccidentResponseModel();

    public bool Loader { get; set; } = false;

    public bool IsButtonDisabled { get; set; }

    /// <summary>
    /// A public field rather than a property, starting as an empty list.
    /// </summary>
    public List<AzureBlobStorageModel> AccidentReportNotePhotos = new List<AzureBlobStorageModel>();

    public bool IsChangeServices { get; set; }

    public BaseModel BaseRequest { get; set; } = new BaseModel();

    public List<string> AllowedExtensions { get; set; } = new List<string>() { ".jpg", ".png" };
    /// <summary>
    /// A separate list from AllowedExtensions with the same defaults, so each can be changed on its
    /// own.
    /// </summary>
    public List<string> AllowedCarPlateExtensions { get; set; } = new List<string>() { ".jpg", ".png" };

    public bool IsChangeEnabled { get; set; }

    public string FolderNameAsBookingNo { get; set; }

    /// <summary>
    /// Keyed by bool, so it can hold at most two entries.
    /// </summary>
    public Dictionary<bool, string> AccidentPoliceReport { get; set; }
}
