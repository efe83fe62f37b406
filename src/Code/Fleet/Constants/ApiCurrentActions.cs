/*
 * Three action-name strings, each valued exactly as its constant is named.
 */
namespace Fleet.Constants
{
    public static class ApiCurrentActions
    {
        public const string GetClientsByCompanyForDropDown = "GetClientsByCompanyForDropDown";
        public const string LoadVehicles = "LoadVehicles";
        public const string Post = "Post";
    }
}
