/*
 * Builds a RoomEvent predicate requiring every token of the phrase to match message content. The
 * phrase is split into tokens, each token becomes a content expression scoped by the room id, and
 * the results are AND-combined.
 */
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore.Filtering;
using System.Linq;
using Tallarel.Helpdesk.Chat.Messages;

namespace Tallarel.Helpdesk.Search.Filters.RoomMessages
{
    public class RoomMessagesPhraseFilter : IFilter<RoomEvent>
    {
        private readonly string _phrase;
        private readonly Guid _roomId;

        public RoomMessagesPhraseFilter(Guid roomId, string phrase)
        {
            _phrase = phrase;
            _roomId = roomId;
        }

        /// <summary>
        /// AND-combining makes the tokens narrow the match rather than widen it. For example, if
        /// the helper yields two tokens, an event must satisfy both content expressions.
        /// </summary>
        public Expression<Func<RoomEvent, bool>> Filter => new AndExpressionsAggregator<RoomEvent>(
            SearchExpressionFactoryHelper.GetTokens(_phrase).Select(
                p =>RoomMessagesFilterExpressionFactory.GetContentExpression(p, _roomId)).ToList()).Aggregate();
    }
}
