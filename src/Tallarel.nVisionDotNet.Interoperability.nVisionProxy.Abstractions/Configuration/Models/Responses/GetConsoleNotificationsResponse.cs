/*
 * Gathers the console notifications into one response, with one property per notification kind.
 * Each property is created with new(), so a fresh response holds 26 entries, all with Active
 * false, and none is null unless a setter assigns null. The presence of an entry therefore carries
 * no information; only its field values do. Ten properties use a subclass that carries extra
 * details, and the other sixteen use the plain base type with only the Active flag.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses.ConsoleNotifications;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses;

public class GetConsoleNotificationsResponse
{
    public LowDiskSpaceNotification LowDiskSpace { get; set; } = new();
    public ConsoleNotification NoConnFromAgents { get; set; } = new();
    public ConsoleNotification AgentLicenseLimitPro { get; set; } = new();
    public ConsoleNotification AgentLicenseLimitTrial { get; set; } = new();
    public ConsoleNotification UserAgentLicenseLimit { get; set; } = new();
    public ConsoleNotification LicenseExpiresSoon { get; set; } = new();
    public ConsoleNotification LicenseExpired { get; set; } = new();
    public SupportExpiresSoonNotification SupportExpiresSoon { get; set; } = new();
    public ConsoleNotification SupportExpired { get; set; } = new();
    public ConsoleNotification UsersOrAdminsLicenseLimit { get; set; } = new();
    public ConsoleNotification NoAgents { get; set; } = new();
    public ConsoleNotification NoDevices { get; set; } = new();
    public ConsoleNotification AdminPasswordEmpty { get; set; } = new();
    public ConsoleNotification DBCorrupted { get; set; } = new();
    public ConsoleNotification DBBackupStartFailed { get; set; } = new();
    public ConsoleNotification TemplatesUpdated { get; set; } = new();
    public ConsoleNotification ChatCleanupFailed { get; set; } = new();
    public OAuth2CheckNotification OAuth2Check { get; set; } = new();
    public UpdateAvailableNotification UpdateAvailable { get; set; } = new();
    /// <summary>
    /// Shares UpdateAvailableNotification with the entry above, so both carry the same version and
    /// download fields.
    /// </summary>
    public UpdateAvailableNotification UpdateAvailableRemote { get; set; } = new();
    /// <summary>
    /// Unlike the two update-available entries, this one uses the downloaded type, with a version
    /// and a setup file.
    /// </summary>
    public UpdateDownloadedNotification UpdateDownloadedRemote { get; set; } = new();
    public ADSyncFailedNotification ADSyncFailed { get; set; } = new();
    public NonUniqueEmailsNotification NonUniqueEmails { get; set; } = new();
    public CloudRelayOtherAccountNotification CloudRelayOtherAccount { get; set; } = new();
    public ConsoleNotification CloudRelayConnectionFailed { get; set; } = new();
    public CloudRelayTransferNotification CloudRelayTransfer { get; set; } = new();
}
