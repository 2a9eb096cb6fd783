/*
 * Base for every script event; it passes the script id to DomainEvent with the fixed string
 * "Script".
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions.Events;

public abstract class ScriptDomainEvent : DomainEvent<Guid>
{
    protected ScriptDomainEvent()
    {
    }

    protected ScriptDomainEvent(Guid scriptId) : base(scriptId, "Script")
    {
    }
}
