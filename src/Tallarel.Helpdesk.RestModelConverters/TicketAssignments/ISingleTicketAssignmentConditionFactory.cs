/*
 * Contract for building a domain ticket assignment condition from the REST model's base condition
 * type.
 */
namespace Tallarel.Helpdesk.RestModelConverters.TicketAssignments
{
    using DomainModel.TicketAssignmentCondition;
    using global::Tallarel.Helpdesk.RestModels.New.TicketAssignment;

    public interface ISingleTicketAssignmentConditionFactory
    {
        DomainModel.TicketAssignmentCondition.TicketAssignmentCondition Create(BaseTicketAssignmentCondition baseModel);
    }
}
