/*
 * Implements the notification handler as a no-op that returns an already completed task.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Configuration;

public sealed class ConfigurationNotificationService : IConfigurationNotificationService
{
    public Task NotifyReportsSettingsChanged()
    {
        return Task.CompletedTask;
    }
}
