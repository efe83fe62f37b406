/*
 * One metadata name text whose value equals its constant name.
 */
namespace Fleet.Constants
{
    public static class MetaDataNameConstant
    {
        public const string IDType = "IDType";
    }
}
