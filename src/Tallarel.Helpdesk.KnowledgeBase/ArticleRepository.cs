/*
 * Stores, reads, updates and soft-deletes knowledge-base articles in the article context. After
 * each write it raises an ArticleAdded, ArticleUpdated or ArticleDeleted event on the event bus,
 * carrying the current origin. Every read path drops articles whose Deleted flag is set, so a
 * deleted article behaves as missing: the Guid and display-id lookups throw NotFoundException, and
 * the query methods leave it out. Delete and Update both load through Get(Guid), so they fail the
 * same way on a missing or deleted id. Filters are applied as successive Where calls, and
 * orderings come from IOrder objects or the title default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.KnowledgeBase.DomainEvents;
using Tallarel.Helpdesk.KnowledgeBase.Ordering;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.KnowledgeBase
{
    public class ArticleRepository
        : IArticleRepository,
            IAddingRepository<Guid, Article>,
            IReadingRepository<Guid, Article>,
            IReadingAllRepository<Guid, Article>,
            IFilteringRepository<Article>,
            IReadingWithFiltersRepository<Article>,
            IReadingWithFiltersAndOrderingRepository<Guid, Article>,
            IUpdatingRepository<Guid, Article, ArticleUpdater>,
            IRemovingRepository<Guid>
    {
        private readonly IArticleContext _articleContext;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;
        /// <summary>
        /// Default ordering used only by GetAll: ascending by title.
        /// </summary>
        private readonly Expression<Func<Article, string>> _defaultOrder = ticket => ticket.Title;

        public ArticleRepository(IArticleContext articleContext, IEventBus eventBus, IOriginContext originContext)
        {
            _articleContext = articleContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        /// <summary>
        /// Validation runs before any change. Title and category must be non-empty, and the
        /// category must not be deleted. A Cover requires an OriginalCover, so a cover with no
        /// original fails while an original with no cover passes. The first failed check throws, so
        /// nothing is added and no event is raised.
        /// </summary>
        public void Add(Article newArticle)
        {
            Require.NotEmpty(
                newArticle.Title,
                () => new ArgumentNullException<Article>("Article title cannot be null.", ExceptionType.Undefined));

            Require.NotEmpty(
                newArticle.Category,
                () => new ArgumentNullException<Article>("Article category cannot be null.", ExceptionType.Undefined));
            Require.IsFalse(
                newArticle.Category.Deleted,
                () => new ArgumentException<Article>("Category deleted", ExceptionType.Undefined)
            );

            Require.IsFalse(
                newArticle.Cover != null && newArticle.OriginalCover == null,
                () => new ArgumentException<Article>(
                    "Article OriginalCover cannot be null when Cover is not null",
                    ExceptionType.Undefined));

            // The last-update user is set only when the origin is a user; for other origin types
            // the article keeps whatever the caller put there.
            if (_originContext.Origin.Type == OriginType.User)
                newArticle.LastUpdateUser = _originContext.Origin.User;

            _articleContext.Articles.Add(newArticle);
            
            _eventBus.Trigger(
                new ArticleAdded(
                    newArticle.Id,
                    _originContext.Origin));
        }

        /// <summary>
        /// Soft delete: the article stays in the context and only its flag is set. Because Get
        /// throws for deleted articles, deleting the same id twice throws NotFoundException on the
        /// second call.
        /// </summary>
        public void Delete(Guid articleId)
        {
            var article = Get(articleId);
            article.Deleted = true;
            
            _eventBus.Trigger(
                new ArticleDeleted(
                    articleId,
                    _originContext.Origin));
        }

        public Article Get(Guid articleId)
        {
            var article = _articleContext.Articles.Find(articleId);
            if (article == null || article.Deleted)
            {
                throw new NotFoundException<Article>(articleId, ExceptionType.Undefined);
            }

            return article;
        }

        public Article Get(int displayId)
        {
            // SingleOrDefault throws if more than one article shares the display id. A deleted
            // match is reported as not found, the same as a missing one.
            var article = _articleContext.Articles.SingleOrDefault(a => a.DisplayId == displayId);
            if (article == null || article.Deleted)
            {
                throw new NotFoundException<Article>(displayId, ExceptionType.Undefined);
            }

            return article;
        }

        /// <summary>
        /// Without an explicit order, the filtered result is sorted by last update date ascending,
        /// since LastUpdateDateOrder defaults to ascending.
        /// </summary>
        public IOrderedQueryable<Article> Get(IEnumerable<IFilter<Article>> filters)
        {
            return Get(filters, new LastUpdateDateOrder());
        }

        public IQueryable<Article> Get(IEnumerable<Expression<Func<Article, bool>>> filters)
        {
            var articles = _articleContext.Articles
                .Where(x => x.Deleted == false);

            // Each filter narrows the previous query, so filters combine with AND; with no filters
            // every non-deleted article is returned. Nothing runs until the query is enumerated.
            articles = filters.Aggregate(articles, (current, filter) => current.Where(filter));

            return articles;
        }

        public IOrderedQueryable<Article> Get(IEnumerable<IFilter<Article>> filters, IOrder<Article> order)
        {
            var articles = Get(filters.Select(f => f.Filter));

            return order.Order(articles);
        }

        public IQueryable<Article> GetAll()
        {
            var allArticles = _articleContext.Articles
                .Where(x => x.Deleted == false)
                .OrderBy(_defaultOrder);

            return allArticles;
        }

        /// <summary>
        /// Works like the expression overload but takes IFilter objects and applies no ordering,
        /// which suits callers that group and count.
        /// </summary>
        public IQueryable<Article> GetUnordered(params IFilter<Article>[] filters)
        {
            var articles = _articleContext.Articles
                .Where(x => x.Deleted == false);

            articles = filters.Aggregate(articles, (current, filter) => current.Where(filter.Filter));

            return articles;
        }

        /// <summary>
        /// Only parts whose NeedsUpdate flag is set are changed. Checks happen as each part is
        /// reached, so a deleted category throws after title, content, status and covers have
        /// already been set on the loaded article.
        /// </summary>
        public void Update(ArticleUpdater updater)
        {
            var article = Get(updater.Id);

            if (updater.Title.NeedsUpdate)
            {
                Require.NotEmpty(
                    updater.Title.NewValue,
                    () => new ArgumentException<Article>("Article title cannot be null.", ExceptionType.Undefined));

                article.Title = updater.Title.NewValue;
            }

            if (updater.Content.NeedsUpdate)
            {
                article.Content = updater.Content.NewValue;
            }

            if (updater.Status.NeedsUpdate)
            {
                article.Status = updater.Status.NewValue;
            }

            if (updater.Cover.NeedsUpdate)
            {
                if (updater.Cover.NewValue == null)
                    _ = article.Cover;

                article.Cover = updater.Cover.NewValue;
            }

            if (updater.OriginalCover.NeedsUpdate)
            {
                if (updater.OriginalCover.NewValue == null)
                    _ = article.OriginalCover;

                article.OriginalCover = updater.OriginalCover.NewValue;

                // When only OriginalCover is sent, Cover is set to the same file: OriginalCover =
                // F with Cover not flagged leaves both as F. If both are flagged, Cover keeps its
                // own new value.
                if(updater.Cover.NeedsUpdate == false)
                {
                    if (updater.OriginalCover.NewValue == null)
                        _ = article.Cover;
                    
                    article.Cover = updater.OriginalCover.NewValue;
                }
            }

            if (updater.Category.NeedsUpdate)
            {
                Require.IsFalse(updater.Category.NewValue.Deleted, () => new ArgumentException<ArticleUpdater>("Category deleted", ExceptionType.Undefined)
                );
                
                article.Category = updater.Category.NewValue;
            }

            if (updater.Images.NeedsUpdate)
            {
                // ToList builds a new list from the supplied sequence, so later changes to the
                // caller's sequence don't reach the article.
                article.Images = updater.Images.NewValue.ToList();
            }

            if (updater.Attachments.NeedsUpdate)
            {
                article.Attachments = updater.Attachments.NewValue.ToList();
            }

            // The update date is stamped with the current UTC time on every call, even when no
            // flag is set, and ArticleUpdated is raised in that case too.
            article.LastUpdateDate = DateTime.UtcNow;

            if (updater.UpdateUser.NeedsUpdate)
            {
                article.LastUpdateUser = updater.UpdateUser.NewValue;
            }

            if (updater.CustomSettings.NeedsUpdate)
            {
                article.CustomSettings = updater.CustomSettings.NewValue;
            }

            _eventBus.Trigger(
                new ArticleUpdated(article.Id,
                _originContext.Origin));
        }
    }
}
