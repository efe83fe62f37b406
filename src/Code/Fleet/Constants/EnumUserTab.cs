namespace Fleet.Constants
{
    /// <summary>
    /// The client tab's tabs, as the ActiveTab route value names them.
    /// </summary>
    public enum EnumUserTab
    {
        ClientInformation = 0,
        Designation = 1
    }
}
