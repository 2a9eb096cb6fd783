/*
 * Decides which stored files must not be deleted. It gathers, as one deferred query, the ids of
 * automation action attachments and of article covers and original covers. An end user may delete
 * a file only when it is detached and its id is not in that set.
 */
using System;
using System.Linq;

namespace Tallarel.Helpdesk.Files
{
    public sealed class FileDeletionPolicy : IFileDeletionPolicy
    {
        private readonly Automations.IAutomationContext _automationContext;
        private readonly KnowledgeBase.IArticleContext _articleContext;

        public FileDeletionPolicy(Automations.IAutomationContext automationContext, KnowledgeBase.IArticleContext articleContext)
        {
            _automationContext = automationContext;
            _articleContext = articleContext;
        }

        public IQueryable<Guid> GetProtectedFileIds()
        {
            var automationAttachmentIds = _automationContext.AutomationActions
                .SelectMany(e => e.Attachments)
                .Select(a => a.Id);

            var articleIds = _articleContext.Articles
                .Select(a => a.Cover.Id);

            var articleOriginalIds = _articleContext.Articles
                .Select(a => a.OriginalCover.Id);

            // Concat keeps duplicates across the three sources, so Distinct collapses ids shared
            // by several automations or articles; nothing runs until the query is enumerated.
            return automationAttachmentIds
                .Concat(articleIds)
                .Concat(articleOriginalIds)
                .Distinct();
        }

        public bool CanBeDeletedByEndUser(DomainModel.Files.File file)
        {
            // IsDetached is evaluated first, so a null file returns false without executing the
            // protected-id query.
            return IsDetached(file) && !GetProtectedFileIds().Contains(file.Id);
        }

        private bool IsDetached(DomainModel.Files.File file)
        {
            return file != null && file.IsDetached();
        }
    }
}
