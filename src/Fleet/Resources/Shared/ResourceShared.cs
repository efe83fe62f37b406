namespace Fleet.Resources.Shared
{
    /// <summary>
    /// Names the ResourceShared resources for IStringLocalizer&lt;ResourceShared&gt;.
    /// </summary>
    public class ResourceShared
    {
    }
}
