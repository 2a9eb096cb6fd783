/*
 * Keys that name the local Helpdesk settings, one for each setting.
 */
namespace Tallarel.HelpDesk.Domain.Model.Settings
{
    public enum LocalSettingsKey
    {
        HelpdeskInstallationDate,
        AnonymousTicketMode,
        WhistleblowerIdentity,
    }
}
