/*
 * Six fixed time windows numbered 0 to 5, from Last12Hours to LastYear.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters
{
    public enum DateFilterType
    {
        Last12Hours,
        Last24Hours,
        Last48Hours,
        Last7Days,
        Last30Days,
        LastYear
    }
}
