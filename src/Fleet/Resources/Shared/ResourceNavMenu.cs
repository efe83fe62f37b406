namespace Fleet.Resources.Shared
{
    /// <summary>
    /// Names the ResourceNavMenu resources for IStringLocalizer&lt;ResourceNavMenu&gt;.
    /// </summary>
    public class ResourceNavMenu
    {
    }
}
