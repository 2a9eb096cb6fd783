/*
 * Sets up the Mapster mappings that the system queries use between proxy models and contract DTOs.
 * For licenses, it renames the proxy's Is* flags. It converts Expires to UTC and expands the
 * module flags into an array of NVisionModule values. Messages become console notification
 * requests carrying the session token from SessionTokenValueProvider. Each notification type and
 * its DTO are registered as a pair, so nested notifications map by matching member names.
 * CloudRelayTransferNotification also has its renewal date converted to UTC.
 */
using Tallarel.nVisionDotNet.Common.App.Mapster;
using Tallarel.nVisionDotNet.Interoperability.App.Maps;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Queries;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses.ConsoleNotifications;
using Mapster;
using ConsoleNotificationsDto = Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models.ConsoleNotificationsDto;
using LicenseDto = Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models.LicenseDto;

namespace Tallarel.nVisionDotNet.Interoperability.App.System;

internal sealed class SystemMappingConfig : IRegister
{
    /// <summary>
    /// Computed once and reused by every license mapping to enumerate the candidate modules.
    /// </summary>
    private static readonly NVisionModule[] AllModules = Enum.GetValues<NVisionModule>();

    public void Register(TypeAdapterConfig config)
    {
        // Expires stays null when absent. Otherwise ToUniversalTime treats Local or Unspecified
        // values as local time.
        config.ForType<LicenseResponse, LicenseDto>()
            .Map(dst => dst.FreemiumVersion, src => src.IsFreemium)
            .Map(dst => dst.TrialVersion, src => src.IsTrial)
            .Map(dst => dst.ActiveSA, src => src.IsServiceAgreement)
            .Map(dst => dst.Offline, src => src.IsOffline)
            .Map(dst => dst.CloudConnect, src => src.IsCloudConnect)
            .Map(dst => dst.Expires, src => src.Expires.HasValue ? src.Expires.Value.ToUniversalTime() : (DateTime?)null)
            .Map(dst => dst.Modules,
                src => AllModules.Where(m => src.Modules.HasFlag((Common.Domain.License.NVisionModules)m)).ToArray()
            );

        // Lets GetConsoleNotificationsQueryHandler map its query straight to the proxy request,
        // with the session token filled in.
        config.ForType<Common.Contracts.Messaging.IMessage, GetConsoleNotificationsRequest>()
            .Map(dst => dst.SessionToken, SessionTokenValueProvider.Resolve);

        config.ForType<GetConsoleNotificationsResponse, ConsoleNotificationsDto>();
        config.ForType<ConsoleNotification, ConsoleNotificationDto>();
        config.ForType<LowDiskSpaceNotification, LowDiskSpaceNotificationDto>();
        config.ForType<CloudRelayOtherAccountNotification, CloudRelayOtherAccountNotificationDto>();
        config.ForType<NonUniqueEmailsNotification, NonUniqueEmailsNotificationDto>();
        config.ForType<NonUniqueEmailsUser, NonUniqueEmailsUserDto>();
        config.ForType<SupportExpiresSoonNotification, SupportExpiresSoonNotificationDto>();
        config.ForType<OAuth2CheckNotification, OAuth2CheckNotificationDto>();
        config.ForType<UpdateAvailableNotification, UpdateAvailableNotificationDto>();
        config.ForType<UpdateDownloadedNotification, UpdateDownloadedNotificationDto>();
        config.ForType<ADSyncFailedNotification, ADSyncFailedNotificationDto>();
        // The renewal date stays null when absent and is otherwise converted to UTC, like Expires
        // on the license.
        config.ForType<CloudRelayTransferNotification, CloudRelayTransferNotificationDto>()
            .Map(dst => dst.LimitRenewalDate, src => src.LimitRenewalDate.HasValue ? (DateTime?)src.LimitRenewalDate.Value.ToUniversalTime() : null);
    }
}
