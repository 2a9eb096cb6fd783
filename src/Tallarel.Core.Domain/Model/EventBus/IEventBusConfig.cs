/*
 * Event bus configuration that exposes a single integer wait timeout.
 */
namespace Tallarel.Core.Domain.Model.EventBus;

public interface IEventBusConfig
{
    int WaitTimeout { get; }
}
