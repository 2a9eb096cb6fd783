using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.DateRange.AverageReactionTime
{
    /// <summary>
    /// One entry of the reaction time statistics; Type tells the two kinds apart.
    /// </summary>
    public abstract class BaseReactionTimeTicketStatsModel
    {
        [Required]
        public abstract BaseReactionTimeTicketStatsModelType Type { get; }
    }

    /// <summary>
    /// The average reaction time in minutes.
    /// </summary>
    public class AverageReactionTimeTicketStatsModel : BaseReactionTimeTicketStatsModel
    {
        public override BaseReactionTimeTicketStatsModelType Type => BaseReactionTimeTicketStatsModelType.AverageReactionTimeTicketStatsModel;

        [Required]
        public double Average { get; set; }
    }

    /// <summary>
    /// The percentage of tickets answered within a band of hours, from Min up to Max; the last
    /// band has no Max.
    /// </summary>
    public class ForPeriodReactionTimeTicketStatsModel : BaseReactionTimeTicketStatsModel
    {
        public override BaseReactionTimeTicketStatsModelType Type => BaseReactionTimeTicketStatsModelType.ForPeriodReactionTimeTicketStatsModel;

        [Required]
        public int Min { get; set; }

        public int? Max { get; set; }

        [Required]
        public double Percentage { get; set; }
    }
}
