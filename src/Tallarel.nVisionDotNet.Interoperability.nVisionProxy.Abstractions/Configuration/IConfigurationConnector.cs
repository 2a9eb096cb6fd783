/*
 * Declares read operations for application configuration, license info, report settings and
 * console notifications. Two of them take request objects. License and report settings take only
 * an optional cancellation token, so callers supply no parameters for them.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration;

public interface IConfigurationConnector
{
    Task<GetAppConfigurationResponse> GetAppConfigurationAsync(GetAppConfigurationRequest request, CancellationToken cancellationToken = default);
    Task<LicenseResponse> GetLicenseInfoAsync(CancellationToken cancellationToken = default);
    Task<GetReportsSettingsResponse> GetReportsSettingsAsync(CancellationToken cancellationToken = default);
    Task<GetConsoleNotificationsResponse> GetConsoleNotificationsAsync(GetConsoleNotificationsRequest request, CancellationToken cancellationToken = default);
}
