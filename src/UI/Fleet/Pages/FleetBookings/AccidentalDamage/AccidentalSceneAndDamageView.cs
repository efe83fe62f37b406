using Application.Models;
using Application.Models.ResponseModel;
using System.Collections.Generic;

namespace Fleet.Pages.FleetBookings.AccidentalDamage
{
    /// <summary>
    /// Represents the view model for the Accidental Scene and Damage view.
    /// </summary>
    public class AccidentalSceneAndDamageView
    {
        /// <summary>
        /// Gets or Sets boolean to represent whether the loader is visible or not.
        /// </summary>
        public bool Loader { get; set; }

        /// <summary>
        /// Gets or sets page metadata response details.
        /// </summary>
        public List<MetaDataModel> MetaDataResponse = new List<MetaDataModel>();

        /// <summary>
        /// Base Request for client.
        /// </summary>
        public BaseModel BaseRequest { get; set; } = new BaseModel();

        /// <summary>
        /// Gets or Sets boolean as to whether the button should be disabled or not.
        /// </summary>
        public bool IsButtonDisabled { get; set; }

        /// <summary>
        /// Gets or Sets the allowed image extensions.
        /// </summary>
        public List<string> AllowedExtensions { get; set; } = new List<string>() { ".jpg", ".png" };

        /// <summary>
        /// Gets or Sets the accident scene photos.
        /// </summary>
        public List<AzureBlobStorageModel> ImageAccidentScenePhotos = new List<AzureBlobStorageModel>();

        /// <summary>
        /// Gets or Sets the car overview photos.
        /// </summary>
        public List<AzureBlobStorageModel> ImageCarOverviewPhotos = new List<AzureBlobStorageModel>();

        /// <summary>
        /// Gets or Sets the damage detail photos.
        /// </summary>
        public List<AzureBlobStorageModel> ImageDamageDetailPhotos = new List<AzureBlobStorageModel>();

        /// <summary>
        /// Gets or Sets the additional photos.
        /// </summary>
        public List<AzureBlobStorageModel> ImageAdditionalPhotos = new List<AzureBlobStorageModel>();

        /// <summary>
        /// Represents the in memory Get Accident Damage results.
        /// </summary>
        public AccidentDamageDetailsResponseModel AccidentDamageDetailsResponse = new AccidentDamageDetailsResponseModel();

        /// <summary>
        /// Represents the registration blob file properties.
        /// </summary>
        public BlobFilePropertiesModel BlobFileRegistrationProperties = new BlobFilePropertiesModel();

        /// <summary>
        /// Represents the car plate blob file properties.
        /// </summary>
        public BlobFilePropertiesModel BlobFileCarPlateProperties = new BlobFilePropertiesModel();
        public bool IsChangeServices  { get; set; }
        public bool IsChangeEnabled { get; set; }
        public string FolderNameAsBookingNo { get; set; }
        public string PageName { get; set; } = "AccidentalSceneAndDamageBase";
        public string MetadataName { get; set; } = "AccidentalDamageScene,AccidentalDamageCarOverview,AccidentalDamageDamageDetail,AccidentalDamageAdditionalPhoto";
    }
}
