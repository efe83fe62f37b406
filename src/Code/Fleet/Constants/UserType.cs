/*
 * User type labels compared as text; AuthUser holds "Auth User", with a space, and Gms holds
 * "GMS".
 */
namespace Fleet.Constants;

public static class UserType
{
    public const string AuthUser = "Auth User";
    public const string Gms = "GMS";
}
