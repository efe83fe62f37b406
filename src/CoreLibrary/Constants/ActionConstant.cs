/*
 * Holds the shared action name Post, whose value equals its identifier through nameof.
 */
namespace CoreLibrary.Constants
{
    public static class ActionConstant
    {
        public const string Post = nameof(Post);
    }
}
