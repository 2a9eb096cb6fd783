/*
 * Wraps a NEST Elasticsearch client bound to one endpoint and one default index, and offers
 * indexing, deletion, paged search and whole-index existence checks and removal. Search turns a
 * SearchQuery into a SearchDescriptor in three parts: the main query string, an optional field
 * projection, and an AND of one query-string filter per filter entry. If the response has hits but
 * no documents, such as when only selected fields are returned, the hit ids are fetched again with
 * a multi-get so that callers still receive full source objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.Exceptions;
using Elasticsearch.Net.Connection;
using Nest;
using NLog;

namespace Tallarel.Helpdesk.Search
{
    public class ElasticSearchContext : ISearchContext
    {
        private readonly ISearchConfig _config;
        private readonly IElasticClient _elasticClient;
        private readonly Logger _logger;
        
        /// <summary>
        /// The client and logger are built once per instance; a malformed endpoint string makes the
        /// Uri constructor throw here, before any request is made.
        /// </summary>
        public ElasticSearchContext(ISearchConfig config)
        {
            _config = config;
            var node = new Uri(config.ElasticSearchEndpoint);
            var settings = new ConnectionSettings(node, config.DefaultSearchIndex);
            _elasticClient = new ElasticClient(settings);
            _logger = new LogFactory().GetLogger(typeof(ElasticSearchContext).ToString());
        }

        public void Index<T>(T obj) where T : class
        {
            _elasticClient.Index(obj);
        }

        public void Delete<T>(string id) where T: class
        {
            // Refresh makes the deletion visible to the very next search instead of after the
            // index's periodic refresh.
            _elasticClient.Delete<T>(d => d.Id(id).Refresh());
        }

        /// <summary>
        /// A null query throws, but a blank phrase returns an empty result without contacting the
        /// server, even when filters are set. Paging is zero-based, so from 20 with size 10 returns
        /// hits 21 to 30.
        /// </summary>
        public IEnumerable<T> Search<T>(SearchQuery<T> query, int from = 0, int size = 10) where T : class
        {
            if (query == null)
                throw new ArgumentException<SearchQuery<T>>("Search filter is empty");

            _logger.Debug("Phrase [{0}], query [{1}]", query.Phrase, query.Query);

            if (string.IsNullOrWhiteSpace(query.Phrase))
                return Enumerable.Empty<T>();

            var searchResults = _elasticClient.Search<T>(s => CreateSearchDescriptor<T>(query).From(from).Size(size));

            // This is a second round trip; results keep the hit order, and each item is the stored
            // source document.
            if (!searchResults.Documents.Any() && searchResults.Hits.Any())
            {
                return _elasticClient.GetMany<T>(searchResults.Hits.Select(h => h.Id)).Select(x => x.Source);
            }            

            return searchResults.Documents;
        }

        public bool IndexExists()
        {
            var response = _elasticClient.IndexExists(index => index.Index(_config.DefaultSearchIndex));
            return response.Exists;
        }

        public bool DeleteIndex()
        {
            var delete = _elasticClient.DeleteIndex(index => index.Index(_config.DefaultSearchIndex));
            return delete.Acknowledged;
        }

        private IEnumerable<FilterContainer> CreateFiltersFromDictionary<T>(SearchQuery<T> searchQuery) where T : class
        {
            // Filter keys are matched to exact-match field names without regard to case. A
            // matching value is wrapped in double quotes so it is searched as one phrase, e.g.
            // Status=Open becomes "Open"; any other value goes through
            // SearchQueryBuilder.CreateQuery.
            var filterFieldsExactlySearched = GetFilterFieldsExactlySearched(searchQuery.ExactMatchFields);
            foreach (var filter in searchQuery.Filters)
            {
                var filterQuery = filterFieldsExactlySearched.Any(x=>string.Equals(x,filter.Key,StringComparison.InvariantCultureIgnoreCase)) ? $"\"{filter.Value}\"" : SearchQueryBuilder.CreateQuery<T>(filter.Value);
                _logger.Debug("Type [{0}] Query [{1}] FilterQuery: [{2} : {3}]", typeof(T).Name, searchQuery.Query, filter.Key, filterQuery);
                yield return new FilterDescriptor<T>().Query(d => d.QueryString(qs => qs.OnFields(new[] { filter.Key }).Query(filterQuery)));
            }
        }

        private SearchDescriptor<T> CreateSearchDescriptor<T>(SearchQuery<T> searchQuery) where T : class
        {
            // The document type is the lower-cased class name, e.g. TicketComment gives
            // "ticketcomment".
            var descriptor = new SearchDescriptor<T>().Type(typeof(T).Name.ToLower());

            if (searchQuery.Fields != null && searchQuery.Fields.Any())
            {
                descriptor = descriptor.Fields(searchQuery.Fields.ToArray()).Query(q => q.QueryString(qs => { qs.Query(searchQuery.Query); })); 
            }
            else
            {
                descriptor = descriptor.Query(q => q.QueryString(qs => { qs.Query(searchQuery.Query); })); 
            }

            if (searchQuery.Filters != null && searchQuery.Filters.Any())
            {
                // The filters are combined with And, so a document must satisfy every entry in the
                // dictionary.
                descriptor = descriptor.Filter(d => d.And(CreateFiltersFromDictionary(searchQuery).ToArray()));
            }
            return descriptor;
        }

        /// <summary>
        /// Resolves property names from the lambdas. Value-type properties are boxed to object, so
        /// their body is a conversion UnaryExpression around the member; the cast throws
        /// InvalidCastException if that operand is not a member access. Union removes duplicate
        /// names.
        /// </summary>
        private IEnumerable<string> GetFilterFieldsExactlySearched<T>(IEnumerable<Expression<Func<T, object>>> fields) 
        {
            var filterFieldsExpressions = fields.Select(x => x.Body);
            
            var filterFieldsMemberExpressions = filterFieldsExpressions.OfType<MemberExpression>().Select(x => x.Member.Name);
            
            var filterFieldsUnarExpressions = filterFieldsExpressions.OfType<UnaryExpression>().Select(x => x.Operand).Select(x => ((MemberExpression)x).Member.Name);

            return filterFieldsMemberExpressions.Union(filterFieldsUnarExpressions);
        }
    }
}
