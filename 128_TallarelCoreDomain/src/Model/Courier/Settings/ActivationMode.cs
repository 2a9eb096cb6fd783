namespace Tallarel.Core.Domain.Model.Courier.Settings;

/// <summary>
/// How new accounts are activated: at once, by a token, or by an administrator.
/// </summary>
public enum ActivationMode
{
    Auto,
    ActivationToken,
    Administrator
}
