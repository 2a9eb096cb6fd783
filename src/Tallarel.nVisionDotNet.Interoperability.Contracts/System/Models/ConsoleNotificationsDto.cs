/*
 * Bundles the whole console notification state into one object, with one required property per
 * notification kind. Most kinds need only the inherited Active flag and use the base type. The
 * rest use subclasses that add their own detail. Because all 26 properties are required, every
 * object initializer must set each one. Adding a property therefore breaks each construction site
 * until that site fills it in.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class ConsoleNotificationsDto
{
    public required LowDiskSpaceNotificationDto LowDiskSpace { get; init; }
    public required ConsoleNotificationDto NoConnFromAgents { get; init; }
    public required ConsoleNotificationDto AgentLicenseLimitPro { get; init; }
    public required ConsoleNotificationDto AgentLicenseLimitTrial { get; init; }
    public required ConsoleNotificationDto UserAgentLicenseLimit { get; init; }
    public required ConsoleNotificationDto LicenseExpiresSoon { get; init; }
    public required ConsoleNotificationDto LicenseExpired { get; init; }
    public required SupportExpiresSoonNotificationDto SupportExpiresSoon { get; init; }
    public required ConsoleNotificationDto SupportExpired { get; init; }
    public required ConsoleNotificationDto UsersOrAdminsLicenseLimit { get; init; }
    public required ConsoleNotificationDto NoAgents { get; init; }
    public required ConsoleNotificationDto NoDevices { get; init; }
    public required ConsoleNotificationDto AdminPasswordEmpty { get; init; }
    public required ConsoleNotificationDto DBCorrupted { get; init; }
    public required ConsoleNotificationDto DBBackupStartFailed { get; init; }
    public required ConsoleNotificationDto TemplatesUpdated { get; init; }
    public required ConsoleNotificationDto ChatCleanupFailed { get; init; }
    /// <summary>
    /// Three independent flags besides Active, so more than one can be set at once.
    /// </summary>
    public required OAuth2CheckNotificationDto OAuth2Check { get; init; }
    public required UpdateAvailableNotificationDto UpdateAvailable { get; init; }
    /// <summary>
    /// Reuses the update-available type, so it has the same version and download fields as
    /// UpdateAvailable.
    /// </summary>
    public required UpdateAvailableNotificationDto UpdateAvailableRemote { get; init; }
    public required UpdateDownloadedNotificationDto UpdateDownloadedRemote { get; init; }
    public required ADSyncFailedNotificationDto ADSyncFailed { get; init; }
    public required NonUniqueEmailsNotificationDto NonUniqueEmails { get; init; }
    public required CloudRelayOtherAccountNotificationDto CloudRelayOtherAccount { get; init; }
    public required ConsoleNotificationDto CloudRelayConnectionFailed { get; init; }
    public required CloudRelayTransferNotificationDto CloudRelayTransfer { get; init; }
}
