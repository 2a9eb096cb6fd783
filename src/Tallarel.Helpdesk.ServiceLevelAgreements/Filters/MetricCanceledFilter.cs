/*
 * Expression filter over ticket metric events grouped by Metric, deciding on the parity of the
 * group's entered and canceled events.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Filters
{
    public class MetricCanceledFilter : IFilter<IGrouping<Metric, TicketMetricEvent>>
    {
        /// <summary>
        /// When true, the filter keeps groups with an odd count instead of an even one.
        /// </summary>
        private readonly bool _negation;

        public MetricCanceledFilter(bool negation = false)
        {
            _negation = negation;
        }

        public Expression<Func<IGrouping<Metric, TicketMetricEvent>, bool>> Filter
        {
            get
            {
                if (_negation)
                {
                    // For example, a group with one entered event gives a count of 1 and passes
                    // only here. Entered plus canceled gives 2 and passes only the default branch.
                    // A group with neither event also gives 0, which counts as even.
                    return tme => tme.Count(t => t.Type == TicketMetricEventType.TicketMetricEntered || t.Type == TicketMetricEventType.TicketMetricCanceled) % 2 != 0;
                }

                return tme => tme.Count(t => t.Type == TicketMetricEventType.TicketMetricEntered || t.Type == TicketMetricEventType.TicketMetricCanceled) % 2 == 0;
            }
        }
    }
}
