/*
 * Turns a list of room event kinds into one predicate over room events. Each enum value is mapped
 * to a type test on the matching event class. The resulting tests are passed to
 * OrExpressionsAggregator, which builds the predicate that Filter returns. An enum value outside
 * the nine handled cases throws. The mapping runs again on every read of Filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;
using Tallarel.nVision.Web.Exceptions;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.Chat.Filters.RoomEventFilters
{
    public class RoomEventTypeFilter : IFilter<RoomEvent>
    {
        private readonly RoomEventType[] _roomEventTypes;
        public RoomEventTypeFilter(RoomEventType[] roomEventTypes)
        {
            // The array is stored by reference, not copied, so changes the caller makes to it show
            // in later reads of Filter.
            _roomEventTypes = roomEventTypes;
        }

        public Expression<Func<RoomEvent, bool>> Filter
        {
            get
            {
                var snapshotFilterExpressions = ToExpressions();
                // For example, [MessageEvent, IssueClosedEvent] yields two tests, e is
                // MessageEvent and e is IssueClosedEvent, before aggregation.
                return new OrExpressionsAggregator<RoomEvent>(snapshotFilterExpressions).Aggregate();
            }
        }

        /// <summary>
        /// This is a lazy iterator. Nothing is mapped until the aggregator enumerates it, so an
        /// unknown type throws only then, from inside Aggregate. A null array throws at that point
        /// too. Duplicate entries yield duplicate tests.
        /// </summary>
        private IEnumerable<Expression<Func<RoomEvent, bool>>> ToExpressions()
        {
            foreach (var type in _roomEventTypes)
            {
                switch (type)
                {
                    case RoomEventType.MessageEvent:
                        // The is test also matches subclasses of the named event class.
                        yield return e => e is MessageEvent;
                        break;
                    case RoomEventType.TitleChangedEvent:
                        yield return e => e is TitleChangedEvent;
                        break;
                    case RoomEventType.ManagerChangedEvent:
                        yield return e => e is ManagerChangedEvent;
                        break;
                    case RoomEventType.UserAddedEvent:
                        yield return e => e is UserAddedEvent;
                        break;
                    case RoomEventType.UserLeftEvent:
                        yield return e => e is UserLeftEvent;
                        break;
                    case RoomEventType.IssueCreatedEvent:
                        yield return e => e is IssueCreatedEvent;
                        break;
                    case RoomEventType.IssueResolvedEvent:
                        yield return e => e is IssueResolvedEvent;
                        break;
                    case RoomEventType.IssueClosedEvent:
                        yield return e => e is IssueClosedEvent;
                        break;
                    case RoomEventType.IssueReopenEvent:
                        yield return e => e is IssueReopenEvent;
                        break;
                    default:
                        // This catches any value outside the nine listed cases, including integers
                        // cast to RoomEventType.
                        throw new Tallarel.nVision.Web.Exceptions.NotSupportedException(string.Format("Unknown type: {0}", type));
                }
            }
        }
    }
}
