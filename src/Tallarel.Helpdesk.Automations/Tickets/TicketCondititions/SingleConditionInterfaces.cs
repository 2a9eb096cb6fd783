/*
 * Declares the kinds of ticket condition, the interface through which a condition reports its
 * kind, and a typed factory that builds a condition from a trigger, an operator given as text and
 * an argument.
 */
using Tallarel.Helpdesk.DomainModel.Automations;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum TicketConditionType
    {
        TicketSubject,
        TicketStatus,
        TicketDescription,
        TicketPriority,
        TicketCategory,
        TicketRequester,
        TicketRelatedDevice,
        TicketPublicComment,
        LastTicketUpdated,
        TicketRelatedDeviceDepartment,
        Updater,
        TicketInternalComment
    }

    public interface ITicketConditionType
    {
        TicketConditionType Type { get; }
    }


    public interface ISingleConditionFactory<TArgument> : ISingleConditionFactory
    {
        Condition Create(AutomationTrigger trigger, string @operator, TArgument argument);
    }
}
