/*
 * Names the two kinds of reaction-time ticket stats model: average, and for a period.
 */
namespace Tallarel.Helpdesk.Application.Tickets.Stats.DateRange.AverageReactionTime
{
    public enum BaseReactionTimeTicketStatsModelType
    {
        AverageReactionTimeTicketStatsModel,
        ForPeriodReactionTimeTicketStatsModel
    }
}
