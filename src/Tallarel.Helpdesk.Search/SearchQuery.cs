/*
 * Describes a search over documents of type T. It holds a phrase, field-name filters, the fields
 * to search or return, and the fields whose filter values must match exactly. Query is worked out
 * each time it is read, either as the raw phrase or from a SearchQueryBuilder expression built
 * from Phrase and Fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.Search
{
    public class SearchQuery<T> where T : class
    {
        public string Phrase { get; set; }
        public bool IsSearchEngineeQuery { get; private set; }
        public IDictionary<string, string> Filters { get; set; }
        public IEnumerable<Expression<Func<T, object>>> Fields { get; set; }
        public IEnumerable<Expression<Func<T, object>>> ExactMatchFields { get; set; }

        /// <summary>
        /// For example, with the flag set, a phrase of status:Open is passed through unchanged;
        /// otherwise Phrase and Fields are handed to the builder.
        /// </summary>
        public string Query => IsSearchEngineeQuery ? Phrase : SearchQueryBuilder.CreateQuery(Phrase, Fields);

        /// <summary>
        /// The collections start empty rather than null. ExactMatchFields is enumerated without a
        /// null check whenever filters are present, so setting it to null then throws.
        /// </summary>
        public SearchQuery()
        {
            Filters = new Dictionary<string, string>();
            Fields = Enumerable.Empty<Expression<Func<T, object>>>();
            ExactMatchFields = Enumerable.Empty<Expression<Func<T, object>>>();
        }

        /// <summary>
        /// IsSearchEngineeQuery has a private setter, so this constructor is the only place it can
        /// be set.
        /// </summary>
        public SearchQuery(string phrase, bool isSearchEngineeQuery = false) : this()
        {
            Phrase = phrase;
            IsSearchEngineeQuery = isSearchEngineeQuery;
        }
    }
}
