/*
 * Builds the text filter for private-message search: the helper splits the phrase into tokens, and
 * a message passes only if every token matches either the content expression or the file name
 * expression that PrivateMessagesSearchExpressionFactory builds for it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Search.Filters.PrivateMessages
{
    public class PrivateMessagesSearchPhraseFilter : IFilter<PrivateMessage>
    {
        private readonly string _phrase;
        public PrivateMessagesSearchPhraseFilter(string phrase)
        {
            _phrase = phrase;
        }

        public Expression<Func<PrivateMessage, bool>> Filter
        {
            get
            {
                return new AndExpressionsAggregator<PrivateMessage>(SearchExpressionFactoryHelper.GetTokens(_phrase)
                    .Select(p =>
                    {
                        var contentExpression = PrivateMessagesSearchExpressionFactory.GetContentExpression(p);                        
                        var fileNameExpression = PrivateMessagesSearchExpressionFactory.GetFileNameExpression(p);

                        // For each token the two expressions are ORed, so different tokens may be
                        // found in different fields.
                        return new OrExpressionsAggregator<PrivateMessage>(contentExpression, fileNameExpression).Aggregate();
                    }).ToList()).Aggregate();
            }
        }
    }
}
