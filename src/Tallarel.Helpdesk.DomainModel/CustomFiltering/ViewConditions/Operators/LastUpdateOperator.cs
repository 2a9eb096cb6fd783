/*
 * The first three DateOperator members, with the same numbers 0 to 2.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators
{
    public enum LastUpdateOperator
    {
        IsEarlierThan,
        IsLaterThan,
        IsWithinLastMinutes
    }
}
