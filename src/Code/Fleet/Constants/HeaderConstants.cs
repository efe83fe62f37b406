/*
 * One header text; ImportUserAndVehicle holds "ImportUserVehicle", without "And".
 */
namespace Fleet.Constants
{
    public static class HeaderConstants
    {
        public const string ImportUserAndVehicle = "ImportUserVehicle";
    }
}
