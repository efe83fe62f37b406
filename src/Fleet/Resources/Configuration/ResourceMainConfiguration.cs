namespace Fleet.Resources.Configuration
{
    /// <summary>
    /// Names the ResourceMainConfiguration resources for IStringLocalizer&lt;ResourceMainConfiguration&gt;.
    /// </summary>
    public class ResourceMainConfiguration
    {
    }
}
