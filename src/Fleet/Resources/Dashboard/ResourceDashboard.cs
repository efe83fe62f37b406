namespace Fleet.Resources.Dashboard
{
    /// <summary>
    /// Names the ResourceDashboard resources for IStringLocalizer&lt;ResourceDashboard&gt;.
    /// </summary>
    public class ResourceDashboard
    {
    }
}
