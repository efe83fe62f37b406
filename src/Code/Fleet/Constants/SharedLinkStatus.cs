/*
 * Link status strings; ReShared holds "Reshared", not its own identifier, unlike Expired.
 */
namespace Fleet.Constants;

public  static class  SharedLinkStatus
{
    public const string Expired = nameof(Expired);
    public const string ReShared = "Reshared";
}
