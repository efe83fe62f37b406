namespace Fleet.Resources.Common
{
    /// <summary>
    /// Names the ResourceCommon resources for IStringLocalizer&lt;ResourceCommon&gt;.
    /// </summary>
    public class ResourceCommon
    {
    }
}
