/*
 * Shared integer constants: Zero and ZeroValue both hold 0, the third holds 2500.
 */
namespace Fleet.Constants;

public static class ApplicationConstants
{
    public const int Zero = 0;
    public const int ZeroValue = 0;
    public const int TwoThousandFiveHundred = 2500;
}
