/*
 * Icon class strings, each holding two space-separated CSS classes.
 */
namespace Fleet.Constants.CommonProperty
{
    public static class cssClass
    {
        public const string cssClassFileWrench = "bx bx-wrench";
        public const string cssClassUser = "bx bx-user";
    }
}
