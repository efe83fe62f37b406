/*
 * Month names and a CompanyId key, all set through nameof, so each value is the English name
 * exactly as spelled.
 */
namespace Fleet.Constants;

public static class TextConstants
{
    public const string January = nameof(January);
    public const string February = nameof(February);
    public const string March = nameof(March);
    public const string April = nameof(April);
    public const string May = nameof(May);
    public const string June = nameof(June);
    public const string July = nameof(July);
    public const string August = nameof(August);
    public const string September = nameof(September);
    public const string October = nameof(October);
    public const string November = nameof(November);
    public const string December = nameof(December);
    /// <summary>
    /// Same value as ConstantVariables.CompanyId, which holds "CompanyId" as a literal.
    /// </summary>
    public const string CompanyId = nameof(CompanyId);
}
