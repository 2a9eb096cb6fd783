/*
 * Exposes a settable Origin; OriginType, declared alongside, has five members: User, Automation,
 * TicketAssignment, NVision and Job.
 */
namespace Tallarel.Helpdesk.DomainCore.OriginContext
{
    public interface IOriginContext
    {
        Origin Origin { get; set; }     
    }

    public enum OriginType
    {
        User,
        Automation,
        TicketAssignment,
        NVision,
        Job
    }
}
