/*
 * Two-member enum of media keys, numbered 0 and 1 by declaration order.
 */
namespace Fleet.Constants
{
    public enum MediaKeyName
    {
        AccidentalDamageRegistrationDocument,
        AccidentalDamageLicencePlateNumber
    }
}
