/*
 * Twelve operators numbered 0 to 11: the change forms, then ChangedToSet and ChangedToNotSet at 6
 * and 7, then four Is forms.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum FullChangedWithSetOperator
    {
        Changed,
        NotChanged,
        ChangedTo,
        ChangedToOtherThan,
        ChangedFrom,
        ChangedFromOtherThan,
        ChangedToSet,
        ChangedToNotSet,
        Is,
        IsNot,
        IsSet,
        IsNotSet
    }
}
