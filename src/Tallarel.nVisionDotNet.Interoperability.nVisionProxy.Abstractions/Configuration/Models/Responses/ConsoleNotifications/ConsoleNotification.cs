/*
 * Base notification type whose only state is the Active flag, false on a new instance.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses.ConsoleNotifications;

public class ConsoleNotification
{
    public bool Active { get; set; }
}
