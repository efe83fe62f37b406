/*
 * Names the in-cart booking steps as string constants; each value made with nameof equals its own
 * identifier, so AddedGarage holds the text "AddedGarage".
 */
namespace Fleet.Constants;

public static class InCartBookingStatus
{
    public const string AddedServices = nameof(AddedServices);
    public const string PostcodeAndAppointmentDate = nameof(PostcodeAndAppointmentDate);
    public const string AddedGarage = nameof(AddedGarage);
    public const string AddedAdditionalInfo = nameof(AddedAdditionalInfo);
    public const string AddedAuthUser = nameof(AddedAuthUser);
    public const string AddedAddress = nameof(AddedAddress);
}
