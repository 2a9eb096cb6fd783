/*
 * Five operators numbered 0 to 4; the trailing comma adds no member.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators
{
    public enum DateOperator
    {
        IsEarlierThan,
        IsLaterThan,
        IsWithinLastMinutes,
        IsWithinLastHours,
        IsWithinLastDays,
    }
}
