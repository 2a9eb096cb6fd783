/*
 * Holds the article search criteria, filled either from a single query string or from a structured
 * search model. It turns each criterion that is set into one filter object. AsEnumerableFilters is
 * lazy, so the filters reflect the property values at the time the sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.Application.Search;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.KnowledgeBase.Filters;
using Tallarel.Helpdesk.Search.Filters.Articles;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Search
{
    public class ArticleSearchSpecification : ISpecification<Article>
    {
        public ArticleSearchSpecification(string searchQuery) =>
            SearchQuery = searchQuery.ToPlainText();

        /// <summary>
        /// A null model leaves every criterion unset, which yields no filters.
        /// </summary>
        public ArticleSearchSpecification(ArticleSearchModel filters)
        {
            // An Id or CategoryId that is not a valid GUID is dropped silently, so that criterion
            // is not applied instead of causing an error.
            if (string.IsNullOrEmpty(filters?.Id) == false &&
                Guid.TryParse(filters.Id, out var id))
                Id = id;

            Title = filters?.SerializedTitle?.ToPlainText();
            Content = filters?.SerializedContent?.ToPlainText();
            ArticleStatus = filters?.Status;

            if (string.IsNullOrEmpty(filters?.CategoryId) == false &&
                Guid.TryParse(filters.CategoryId, out var categoryId))
                CategoryId = categoryId;
        }

        public ArticleStatus? ArticleStatus { get; set; }
        public Guid? CategoryId { get; set; }
        public string Content { get; set; }
        public Guid? Id { get; set; }
        public string SearchQuery { get; set; }
        public string Title { get; set; }

        public IEnumerable<IFilter<Article>> AsEnumerableFilters()
        {
            if (Id is { })
                yield return new IdFilter(new[] { Id.Value });

            // The phrase, title and content checks each skip their filter when the processed text
            // is null or empty. A criterion that reduces to nothing after ToPlainText does not
            // produce a filter that matches everything or nothing.
            if (SearchQuery?.ToPlainText() is { }
                and var searchQuery
                && string.IsNullOrEmpty(searchQuery) == false)
                yield return new ArticleSearchPhraseFilter(SearchQuery.ToPlainText());

            if (CategoryId.HasValue)
                yield return new CategoryFilter(new[] { CategoryId.Value });

            if (ArticleStatus is { })
                yield return new StatusFilter(new[] { ArticleStatus.Value });

            if (Title?.ToPlainText() is { }
                and var title
                && string.IsNullOrEmpty(title) == false)
                yield return new ArticleTitleFilter(Title.ToPlainText());

            if (Content?.ToPlainText() is { }
                and var content
                && string.IsNullOrEmpty(content) == false)
                yield return new ArticleContentFilter(Content.ToPlainText());
        }
    }
}
