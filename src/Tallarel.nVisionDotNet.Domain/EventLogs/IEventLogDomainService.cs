/*
 * Rebuilds a reporting domain event from its stored type name and serialized data.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Domain.EventLogs;

public interface IEventLogDomainService
{
    IReportingDomainEvent Deserialize(string type, string data);
}
