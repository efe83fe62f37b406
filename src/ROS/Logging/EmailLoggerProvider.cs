/*
 * Builds an ApplicationLogger for each requested category, and hands every logger the same
 * IServices instance. Dispose does nothing.
 */
using Infrastructure.Managers;
using Microsoft.Extensions.Logging;


namespace Fleet.Logging
{
    public class ApplicationLoggerProvider : ILoggerProvider
    {
        private readonly IServices ApiServices;
        public ApplicationLoggerProvider(IServices apiServices)
        {
            ApiServices = apiServices;
        }
        public ILogger CreateLogger(string categoryName)
        {
            return new ApplicationLogger(ApiServices, categoryName);
        }
        public void Dispose()
        {
        }
    }
}
