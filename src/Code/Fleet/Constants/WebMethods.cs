namespace Fleet.Constants
{
    /// <summary>
    /// Two-member enum, Get = 0 and Post = 1 by declaration order.
    /// </summary>
    public enum WebMethods
    {
        Get,
        Post
    }
}
