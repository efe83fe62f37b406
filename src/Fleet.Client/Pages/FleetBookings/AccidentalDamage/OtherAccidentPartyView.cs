/*
 * Holds the state for the other accident party page: loading and edit-mode flags, the
 * responsible-party response and detail request, uploaded photo and car-plate file data, metadata,
 * and upload limits.
 */
using Application.Models;
using Application.Models.RequestModel;
using Application.Models.ResponseModel;

namespace Fleet.Pages.FleetBookings.AccidentalDamage;

public class OtherAccidentPartyView
{
    public string PageName { get; set; } = nameof(OtherAccidentPartyBase);

    public bool Loader { get; set; } = false;

    public bool IsButtonDisabled { get; set; }

    public bool IsChangeServices { get; set; }

    public bool IsChangeEnabled { get; set; }


    public List<AzureBlobStorageModel> OtherPartyAccidentPhotos = new List<AzureBlobStorageModel>();


    public GetAccidentalDamageResponsiblePartyResponseModel GetAccidentalDamageResponsiblePartyResponse { get; set; } = new GetAccidentalDamageResponsiblePartyResponseModel();

    public GetAccidentalDamageResponsiblePartyDetailQueryRequestModel GetAccidentalDamageResponsiblePartyDetailQueryRequest { get; set; } = new GetAccidentalDamageResponsiblePartyDetailQueryRequestModel();


    public BlobFilePropertiesModel BlobFileOtherCarPlateProperties = new BlobFilePropertiesModel();

    public BaseModel BaseRequest { get; set; } = new BaseModel();

    public List<MetaDataModel> MetaDataResponse = new List<MetaDataModel>();

    /// <summary>
    /// Photos and car-plate images currently accept the same two extensions, but the lists are
    /// separate so either can change on its own.
    /// </summary>
    public List<string> AllowedExtensions { get; set; } = new List<string> { ".jpg", ".png" };

    public List<string> AllowedCarPlateExtensions { get; set; } = new List<string> { ".jpg", ".png" };

    public string FolderNameAsBookingNo { get; set; }

    /// <summary>
    /// Default metadata name for this page's records; the setter lets it be replaced.
    /// </summary>
    public string MetadataName { get; set; } = "AccidentalDamageResponsibleparty";
}
