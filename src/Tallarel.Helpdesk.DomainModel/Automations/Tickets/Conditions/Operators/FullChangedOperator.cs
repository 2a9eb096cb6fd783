/*
 * Six change operators numbered 0 to 5: plain, To and From forms, each with its negation.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum FullChangedOperator
    {
        Changed,
        NotChanged,
        ChangedTo,
        NotChangedTo,
        ChangedFrom,
        NotChangedFrom
    }
}
