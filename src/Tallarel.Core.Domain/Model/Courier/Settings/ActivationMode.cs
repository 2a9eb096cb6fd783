namespace Tallarel.Core.Domain.Model.Courier.Settings;

/// <summary>
/// How new accounts are activated: at once, by a token, or by an administrator; Offline when no
/// settings came from the main server, SendEmailExternally when the main server sends the
/// activation mails itself.
/// </summary>
public enum ActivationMode
{
    Auto,
    ActivationToken,
    Administrator,
    Offline,
    ImmediateEmailConfirmationWithoutAdministratorActivation,
    NewUserRequiresActivationFromAdministrator,
    SendEmailExternally
}
