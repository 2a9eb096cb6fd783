/*
 * Describes where a change came from: an origin kind plus optional user, automation run id and
 * ticket assignment.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk;

public class Origin(OriginType type)
{
    public OriginType Type { get; private set; } = type;
    public OriginUser? User { get; set; }
    public Guid? AutomationRunId { get; set; }
    /// <summary>
    /// Only code with internal access to this assembly can assign it.
    /// </summary>
    public TicketAssignment? TicketAssignment { get; internal set; }
}
