/*
 * Declares the remote configuration operations that ConfigurationJsonRpcConnector forwards to.
 * Each returns a typed response object; two take a request model and two take only a cancellation
 * token. The proxy is disposable.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Configuration;

public interface IConfigurationServerProxy : IDisposable
{
    Task<GetAppConfigurationResponse> GetAppConfiguration(GetAppConfigurationRequest request, CancellationToken cancellationToken = default);
    Task<LicenseResponse> GetLicenseInfo(CancellationToken cancellationToken = default);
    Task<GetReportsSettingsResponse> GetReportsSettings(CancellationToken cancellationToken = default);
    Task<GetConsoleNotificationsResponse> GetConsoleNotifications(GetConsoleNotificationsRequest request, CancellationToken cancellationToken = default);
}
