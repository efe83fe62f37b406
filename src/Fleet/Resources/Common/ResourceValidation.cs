/*
 * Holds a fixed English validation message exposed as a static property.
 */
namespace Fleet.Resources.Common
{
    public class ResourceValidation
    {
        public static string enterValidLicensePlateNumber => "Please enter a valid licence plate number.";
    }
}
