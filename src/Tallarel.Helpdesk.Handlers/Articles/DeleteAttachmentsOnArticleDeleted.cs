/*
 * On an article-deletion event, removes the article's cover files, then each file whose
 * ArticleAttachment or ArticleImage id matches the deleted article. The article is looked up
 * through the article context, and its cover references are cleared before the cover files are
 * removed from the file context. The unit of work is saved twice: once after the cover step and
 * once after the attachment and image removals.
 */
namespace Tallarel.Helpdesk.Handlers.Articles
{
    using System.Linq;
    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Interface.EventBus;
    using Tallarel.Helpdesk.Files;
    using Tallarel.Helpdesk.KnowledgeBase;
    using Tallarel.Helpdesk.KnowledgeBase.DomainEvents;

    public class DeleteAttachmentsOnArticleDeleted : IHandle<ArticleDeleted>
    {
        private readonly IFileContext _fileContext;
        private readonly IArticleContext _articleContext;
        private readonly IUnitOfWork _unitOfWork;

        public DeleteAttachmentsOnArticleDeleted(IFileContext fileContext, IArticleContext articleContext, IUnitOfWork unitOfWork)
        {
            this._fileContext = fileContext;
            this._unitOfWork = unitOfWork;
            this._articleContext = articleContext;
        }

        public void Handle(ArticleDeleted domainEvent)
        {
            var article = this._articleContext.Articles.FirstOrDefault(a => a.Id == domainEvent.Id);
            // The cover step runs only when the article exists and has a Cover; OriginalCover is
            // examined only inside this branch.
            if (article?.Cover != null)
            {
                var cover = article.Cover;
                var originalCover = article.OriginalCover;
                // The file references are copied into locals before ClearCovers so they can still
                // be removed after the article no longer points at them.
                article.ClearCovers();

                if (cover != null)
                {
                    this._fileContext.Files.Remove(cover);
                }

                if (originalCover != null)
                {
                    this._fileContext.Files.Remove(originalCover);
                }
            }

            // This save commits the cover step before the attachment query runs, and it runs even
            // when no article was found.
            this._unitOfWork.SaveChanges();
            // ToList materializes the matches first, so the removals do not change the sequence
            // while it is being enumerated.
            this._fileContext.Files.Where(f => f.ArticleAttachment.Id == domainEvent.Id || f.ArticleImage.Id == domainEvent.Id).ToList().ForEach(f => { this._fileContext.Files.Remove(f); });
            this._unitOfWork.SaveChanges();
        }
    }
}
