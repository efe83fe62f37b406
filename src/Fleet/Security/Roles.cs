/*
 * Holds the Administrator role name, equal to its identifier through nameof.
 */
namespace Fleet.Security
{
    public static class Roles
    {
        public const string Administrator = nameof(Administrator);
    }
}
