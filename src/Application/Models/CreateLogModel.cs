/*
 * A log entry to record: the message, severity, application name, stack trace, and the page and
 * action it came from.
 */
using Microsoft.Extensions.Logging;

namespace Application.Models
{
    public class CreateLogModel
    {
        public string Message { get; set; }
        /// <summary>
        /// An unset LogLevel reads as its zero value, which is LogLevel.Trace.
        /// </summary>
        public LogLevel LogLevel { get; set; }
        public string ApplicationName { get; set; }
        public string StackTrace { get; set; }
        public string PageName { get; set; }
        public string ActionName { get; set; }
    }
}
