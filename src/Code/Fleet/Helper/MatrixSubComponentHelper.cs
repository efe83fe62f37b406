/*
 * A shared constant for the ReplacementMobility sub-component name.
 */
namespace Fleet.Helper
{
    public static class MatrixSubComponentHelper
    {
        public const string ReplacementMobility = "ReplacementMobility";
    }
}
