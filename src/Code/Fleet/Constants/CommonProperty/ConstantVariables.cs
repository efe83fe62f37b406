/*
 * Shared page sizes, both 10, and key-name texts; the last two are set through nameof, so each
 * value equals its own constant name.
 */
namespace Fleet.Constants.CommonProperty
{
    public static class ConstantVariables
    {
        public const int PageSize = 10;
        public const int VehiclPageSize = 10;
        public const string CompanyId = "CompanyId";
        public const string AspNetUserId = "AspNetUserId";
        public const string nameidentifier = "nameidentifier";
        public const string givenname = "givenname";
        public const string TyreProfile = nameof(TyreProfile);
        public const string WheelLocation = nameof(WheelLocation);
    }
}
