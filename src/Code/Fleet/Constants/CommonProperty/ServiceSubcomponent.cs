/*
 * Service subcomponent texts, both in lower case without spaces.
 */
namespace Fleet.Constants.CommonProperty
{
    public static class ServiceSubcomponent
    {
        public const string Concierge = "concierge";
        public const string ReplacementMobility = "replacementmobility";
    }
}
