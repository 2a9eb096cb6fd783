/*
 * Declares the one notification that the configuration connector wraps as its local target.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Configuration;

public interface IConfigurationNotificationService
{
    Task NotifyReportsSettingsChanged();
}
