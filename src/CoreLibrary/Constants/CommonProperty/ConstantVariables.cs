/*
 * Holds shared string constants, each equal to its own identifier through nameof, so value and
 * name cannot drift apart.
 */
namespace CoreLibrary.Constants.CommonProperty
{
    public static class ConstantVariables
    {
        public const string ServiceAndPendingAdditionalWork = nameof(ServiceAndPendingAdditionalWork);
        public const string EmployeeDelivery = nameof(EmployeeDelivery);
    }
}
