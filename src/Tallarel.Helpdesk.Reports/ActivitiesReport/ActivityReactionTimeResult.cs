/*
 * Data shapes for a reaction-time report: the result holds per-identifier rows and total rows, and
 * each row carries a reaction time, a ticket count and a list of values with From/To bounds. The
 * constructors create the result's lists and each row's ticket total up front. A new object
 * therefore starts with empty lists and a zero total rather than nulls.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Reports.ActivitiesReport
{
    public class ActivityReactionTimeResult : IReportResult
    {
        public ActivityReactionTimeResult()
        {
            Items = new List<ReactionTimeItem>();
            Total = new List<ReactionTimeItem>();
        }

        public List<ReactionTimeItem> Items { get; set; }

        public List<ReactionTimeItem> Total { get; set; }
    }

    public class AverageTimeItem : ITimeItem
    {
        public double Average { get; set; }
    }

    public class ReactionTimeItem
    {
        public ReactionTimeItem()
        {
            TotalTickets = new TotalTimeItem { Total = 0 };
        }

        public object Identifier { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public List<SingleReactionTimeItem> Items { get; set; }

        /// <summary>
        /// Typed as the interface so either AverageTimeItem (average only) or TimeItem (average and
        /// max) can be stored.
        /// </summary>
        public ITimeItem ReactionTime { get; set; }

        public TotalTimeItem TotalTickets { get; set; }       
    }

    public class SingleReactionTimeItem
    {
        public int From { get; set; }

        public int To { get; set; }

        public double Value { get; set; }
    }

    public class TimeItem : ITimeItem
    {
        public double Average { get; set; }

        public double Max { get; set; }
    }

    public class TotalTimeItem
    {
        public double Total { get; set; }       
    }
}
