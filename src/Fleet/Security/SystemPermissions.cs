namespace Fleet.Security
{
    /// <summary>
    /// The permission policies the pages name; a user holds one as a "Permission" claim.
    /// </summary>
    public static class SystemPermissions
    {
        public static class ManageConfigurations
        {
            public const string Read = "Permissions.ManageConfigurations.Read";
        }
    }
}
