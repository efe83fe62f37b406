/*
 * Holds page state for the accidental-damage vehicle details view: flags, the damage details
 * response, two blob file property sets and allowed upload extensions, each initialized so none
 * starts null.
 */
using Application.Models;
using Application.Models.ResponseModel;
using System.Collections.Generic;

namespace Fleet.Pages.FleetBookings.AccidentalDamage;

public class AccidantalVehicleDetailsView
{
    public string PageName { get; set; } = "AccidantalVehicleDetailsBase";
    public bool Loader { get; set; } = false;
    public bool IsButtonDisabled { get; set; } = false;
    public bool IsChangeServices { get; set; } = false;
    public bool IsChangeEnabled { get; set; } = false;
    /// <summary>
    /// These are public fields rather than properties, and they start as empty models instead of
    /// null.
    /// </summary>
    public AccidentDamageDetailsResponseModel  AccidentDamageDetailsResponse = new AccidentDamageDetailsResponseModel();
    public BlobFilePropertiesModel BlobFileRegistrationProperties = new BlobFilePropertiesModel();
    public BlobFilePropertiesModel BlobFileCarPlateProperties = new BlobFilePropertiesModel();
    public BaseModel BaseRequest { get; set; } = new BaseModel();
    /// <summary>
    /// The two lists are separate instances, so editing one leaves the other unchanged.
    /// </summary>
    public List<string> AllowedRegistrationExtensions { get; set; } = new List<string> { ".jpg", ".png" };
    public List<string> AllowedCarPlateExtensions { get; set; } = new List<string> { ".jpg", ".png" };

}
