/*
 * Builds the name filter for attachment search from a free-text phrase: the helper splits the
 * phrase into tokens, each token becomes a name predicate, and a file passes only if every token
 * matches its name.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Search.Filters.Attachments
{
    public class AttachmentSearchPhraseFilter : IFilter<File>
    {
        private readonly string _phrase;
        public AttachmentSearchPhraseFilter(string phrase)
        {
            _phrase = phrase;
        }

        public Expression<Func<File, bool>> Filter
        {
            get
            {
                return new AndExpressionsAggregator<File>(SearchExpressionFactoryHelper.GetTokens(_phrase)
                    .Select(p =>
                    {
                        var fileNameExpression = AttachmentNameSearchExpressionFactory.GetNameExpression(p);

                        // The OR aggregator here wraps a single predicate, so each token has
                        // exactly one way to match.
                        return new OrExpressionsAggregator<File>(fileNameExpression).Aggregate();
                    }).ToList()).Aggregate();
            }
        }
    }
}
