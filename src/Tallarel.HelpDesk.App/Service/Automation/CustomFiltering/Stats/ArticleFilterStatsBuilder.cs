/*
 * Counts, for each filter in one article filter group, how many articles match that filter's
 * value, and returns the filter ids paired with those counts. BuildStats switches on the group's
 * article filter type and asks FilteringItemsForStatsService for the articles that match the
 * stored conditions and filters. It tallies those articles by status or by category id, then looks
 * up each filter of the group in that tally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.HelpDesk.Domain.Service.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Articles;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.HelpDesk.App.Service.Automation.CustomFiltering.Stats
{
    public class ArticleFilterStatsBuilder : IFilterStatsBuilder
    {
        private readonly IArticleRepository _articleRepository;

        private readonly IEnumerable<Expression<Func<Article, bool>>> _conditions;

        private readonly IEnumerable<IFilter<Article>> _filters;

        /// <summary>
        /// Key carries the filter type that picks the switch branch; Value holds the filters whose
        /// ids become the keys of the result.
        /// </summary>
        private readonly KeyValuePair<FilterType, List<Filter>> _filterGroup;

        public ArticleFilterStatsBuilder(IArticleRepository articleRepository,
            IEnumerable<Expression<Func<Article, bool>>> conditions, 
            IEnumerable<IFilter<Article>> filters, 
            KeyValuePair<FilterType, List<Filter>> filterGroup)
        {
            _articleRepository = articleRepository;
            _conditions = conditions;
            _filters = filters;
            _filterGroup = filterGroup;
        }
        public IEnumerable<KeyValuePair<Guid, int>> BuildStats()
        {
            switch (_filterGroup.Key.ArticleFilterType)
            {
                case ArticleFilterType.Status:
                    // Matching articles are grouped by status into a status-to-count map, so a
                    // status shared by three matching articles maps to 3.
                    var statusStats = new FilteringItemsForStatsService<Article>(_articleRepository)
                        .GetItems(_conditions, _filters, ArticleFilterType.Status)
                        .GroupBy(a => a.Status)
                        .Select(grouping => new {Status = grouping.Key, Count = grouping.Count()})
                        .ToDictionary(grouping => grouping.Status, grouping => grouping.Count);

                    // Only ArticleStatusFilter entries are kept. A filter whose status no matching
                    // article has gets 0 rather than being left out, and two filters with the same
                    // Id make ToDictionary throw.
                    return _filterGroup.Value
                        .OfType<ArticleStatusFilter>()
                        .ToDictionary(f => f.Id, f => statusStats.ContainsKey(f.ArticleStatus) ? statusStats[f.ArticleStatus] : 0);
                case ArticleFilterType.Category:
                    
                    // This is the same tally, keyed by category id, so filters are compared
                    // through Category.Id rather than by category object.
                    var categoryStats = new FilteringItemsForStatsService<Article>(_articleRepository)
                        .GetItems(_conditions, _filters, ArticleFilterType.Category)
                        .GroupBy(t => t.Category.Id)
                        .Select(grouping => new { CategoryId = grouping.Key, Count = grouping.Count() })
                        .ToDictionary(grouping => grouping.CategoryId, grouping => grouping.Count);

                    return _filterGroup.Value
                        .OfType<ArticleCategoryFilter>()
                        .ToDictionary(f => f.Id, f => categoryStats.ContainsKey(f.Category.Id) ? categoryStats[f.Category.Id] : 0);
                    
            }
            
            // Reached when the group's article filter type is neither Status nor Category.
            throw new ArgumentOutOfRangeException("Invalid ticket filter type");
        }
    }
}
