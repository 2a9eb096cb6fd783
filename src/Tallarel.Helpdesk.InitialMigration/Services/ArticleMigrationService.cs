/*
 * Converts source help-desk articles into Article rows and inserts them one at a time through the
 * write-model context. Once every article is in, it calls FixArticleSequence on the context a
 * single time. Each article's category and last editing user come from mapping objects built by
 * earlier steps, so categories and users must be imported first. The title falls back to the
 * target language's no-title text, and the status is mapped by MapStatus.
 */
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.Language;
using Tallarel.Helpdesk.InitialMigration.ModelMappings;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Tallarel.Helpdesk.InitialMigration.Services
{
    /// <summary>
    /// Write side service for article migration.
    /// </summary>
    public class ArticleMigrationService
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly TranslationService _translationService;
        private readonly IWriteModelContext _writeModelContext;

        public ArticleMigrationService(IWriteModelContext writeModelContext, TranslationService translationService)
        {
            _writeModelContext = writeModelContext;
            _translationService = translationService;
        }

        public void ImportArticles(ReadOnlyCollection<HdArticle> hdArticleList, CategoryMappings categoryMappings, UserMappings userMappings)
        {
            _logger.Info("Importing articles.");
            
            foreach(var hdArticle in hdArticleList)
            {
                _logger.Trace("Importing article [{0}] \"{1}\".", hdArticle.HdArticleId, hdArticle.Topic);

                // DisplayId keeps the source article id while Id is a fresh Guid. Both dates are
                // set to the moment of import, not read from the source, and a null visit count
                // becomes 0.
                var article = new Article
                {
                    Id = Guid.NewGuid(),
                    DisplayId = hdArticle.HdArticleId,
                    Title = string.IsNullOrWhiteSpace(hdArticle.Topic) ? _translationService.TargetLanguage.NoTitle : hdArticle.Topic.Trim(),
                    Content = MigrationHelpers.ParseToHtml(hdArticle.Content),
                    Status = MapStatus(hdArticle.ArticleStatus),
                    CategoryId = categoryMappings.MapCategory(hdArticle.CategoryId).Id,
                    LastUpdateUserId = SelectLastUpdateUser(hdArticle.AuthorHdUserId, hdArticle.LastModificationHdUserId, userMappings),
                    CreationDate = DateTime.UtcNow,
                    LastUpdateDate = DateTime.UtcNow,
                    ViewCount = hdArticle.VisitsCount.GetValueOrDefault(),
                    CoverId = null
                };
                _writeModelContext.InsertArticle(article);
            }

            // Called once, after all articles have been inserted with their explicit DisplayId
            // values, rather than after each row.
            _writeModelContext.FixArticleSequence();

            _logger.Trace("Imported all articles.");
        }

        /// <summary>
        /// Only Draft and Published are carried over. Any other source status throws
        /// ArgumentException, which ends ImportArticles at that article before FixArticleSequence
        /// is reached.
        /// </summary>
        private ArticleStatus MapStatus(HdArticleStatusEnum hdArticleStatus)
        {
            switch (hdArticleStatus)
            {
                case HdArticleStatusEnum.Draft: return ArticleStatus.Draft;
                case HdArticleStatusEnum.Published: return ArticleStatus.Published;
                default: throw new ArgumentException("Unspecified HdArticle status.");
            }
        }
        
        /// <summary>
        /// The last editor wins over the author; an id the user mapping does not hold (-1 means
        /// "none") is passed over. If neither is mapped the mapping's default user is used.
        /// </summary>
        private int SelectLastUpdateUser(int authorId, int lastEditorId, UserMappings userMappings)
        {
            // For example, with author 7 and last editor 12 both mapped, the mapped id of 12 is
            // returned. With last editor -1 and author 7 mapped, the mapped id of 7 is returned.
            if (userMappings.IsMapped(lastEditorId))
                return userMappings.MapUser(lastEditorId);
            if (userMappings.IsMapped(authorId))
                return userMappings.MapUser(authorId);
            return userMappings.GetDefaultUser();
        }
    }
}
