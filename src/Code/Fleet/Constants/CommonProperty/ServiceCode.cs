/*
 * One service code text whose value matches its constant name.
 */
namespace Fleet.Constants.CommonProperty
{
    public static class ServiceCode
    {
        public const string RS9000 = "RS9000";
    }
}
