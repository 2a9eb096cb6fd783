/*
 * Eight operators: six change forms numbered 0 to 5, then Is = 6 and IsNot = 7.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
   public enum FullChangedWithIsOperator
    {
        Changed,
        NotChanged,
        ChangedTo,
        ChangedToOtherThan,
        ChangedFrom,
        ChangedFromOtherThan,
        Is,
        IsNot
    }
}
