/*
 * Holds one structured log template and plain action-name texts, each valued as its constant is
 * named.
 */
namespace Fleet.Constants
{
    /// <summary>
    /// Message templates for the pages' error logs.
    /// </summary>
    public static class LoggerErrorMessageConstant
    {
        /// <summary>
        /// Two named placeholders; a logger filling this template needs two arguments, given in
        /// this order.
        /// </summary>
        public const string ActionNameWithViewModel = "ActionName: {ActionName}, ViewModel: {ViewModel}";
        public const string OnInitializedAsync = "OnInitializedAsync";
        public const string Load = "Load";
        public const string Save = "Save";
        public const string ReadItems = "ReadItems";
        public const string UploadJobSheet = "UploadJobSheet";
        public const string Download = "Download";
    }
}
