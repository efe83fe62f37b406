namespace Fleet.Services.Interface
{
    /// <summary>
    /// Marks a service of the platform's API.
    /// </summary>
    public interface IService
    {
    }
}
