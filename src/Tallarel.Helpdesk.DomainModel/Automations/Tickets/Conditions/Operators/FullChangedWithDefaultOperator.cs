/*
 * Twelve operators numbered 0 to 11; the blank line does not affect numbering, so Is follows
 * ChangedToOtherThanDefault as 8.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum FullChangedWithDefaultOperator
    {
        Changed,
        NotChanged,
        ChangedTo,
        ChangedToOtherThan,
        ChangedFrom,
        ChangedFromOtherThan,
        ChangedToDefault,
        ChangedToOtherThanDefault,
       
        Is,
        IsNot,
        IsDefault,
        IsNotDefault
    }
}
