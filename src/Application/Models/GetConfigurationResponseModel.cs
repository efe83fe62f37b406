/*
 * Response carrying a single configuration value as a string.
 */
namespace Application.Models
{
    public class GetConfigurationResponseModel
    {
        public string ConfigValue { get; set; }
    }
}
