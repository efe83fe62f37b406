/*
 * Fixed texts: one action name and two lower-case wheel-location type values.
 */
namespace Fleet.Constants.CommonProperty
{
    public static class CommonPropertyValue
    {
        public const string ActionPost = "Post";
        public const string MetadataMasterWheelLocationTypeEltazaHotel = "ronyahotel";
        public const string MetadataMasterWheelLocationTypeTireHotel = "tirehotel";
    }
}
