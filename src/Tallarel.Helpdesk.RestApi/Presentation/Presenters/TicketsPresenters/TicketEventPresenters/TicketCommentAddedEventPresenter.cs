/*
 * Builds the REST model for a comment added to a ticket. Base event fields come from ToBaseRest.
 * The origin user is switched to its extended form when an admin or agent wrote the comment. The
 * comment's files are split by the sign of their Order into attachments and inline images, each
 * passed through the file presenter, and linked articles go through the article presenter.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Articles;
using Tallarel.Helpdesk.RestModels.Resources.Files;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using File = Tallarel.Helpdesk.RestModels.Resources.Files.File;
using Article = Tallarel.Helpdesk.DomainModel.Articles.Article;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketEventPresenters
{
    public class TicketCommentAddedEventPresenter : IPresenter<TicketCommentAddedEvent, TicketCommentAddedEventRest>
    {
        private readonly IPresenter<Article, ArticleSimple> _articleSimplePresenter;
        private readonly IPresenter<DomainModel.Files.File, File> _filePresenter;

        public TicketCommentAddedEventPresenter(
            IPresenter<DomainModel.Files.File, File> filePresenter,
            IPresenter<Article, ArticleSimple> articleSimplePresenter)
        {
            _filePresenter = filePresenter;
            _articleSimplePresenter = articleSimplePresenter;
        }

        public TicketCommentAddedEventRest Present(TicketCommentAddedEvent e)
        {
            // A null attachment set becomes an empty list, so both filters below run without null
            // checks on one materialized list.
            var attachments = e.Attachments?.ToList() ?? new System.Collections.Generic.List<DomainModel.Files.File>();
            
            var presented = e.ToBaseRest<TicketCommentAddedEvent, TicketCommentAddedEventRest>();
            if (IsCommentMadeByFormerAdminOrAgent(e, presented))
            {
                presented.Origin.User = presented.Origin.User.AsUserExtended();
            }

            // Content falls back to ContentSearchPhrases when the event has no Content.
            presented.Content = e.Content ?? e.ContentSearchPhrases;
            // An Order of zero or more marks an attachment, sorted ascending: orders 0, 2, 1 yield
            // 0, 1, 2.
            presented.Attachments = attachments
                .Where(x => x.Order >= 0)
                .OrderBy(x => x.Order)
                .Select(_filePresenter.Present)
                .ToList();
            // A negative Order marks an image, sorted descending so -1 comes first: orders -3, -1,
            // -2 yield -1, -2, -3.
            presented.Images = attachments
                .Where(x => x.Order < 0)
                .OrderByDescending(x => x.Order)
                .Select(_filePresenter.Present)
                .ToList();
            // Articles stays null, not empty, when the event has no article collection.
            presented.Articles = e.Articles?.Select(_articleSimplePresenter.Present).ToList();
            presented.IsInternal = e.IsInternal.GetValueOrDefault();

            return presented;
        }

        /// <summary>
        /// True when the presented origin has a user and ByAdminOrAgent is set; a null flag counts
        /// as false.
        /// </summary>
        private bool IsCommentMadeByFormerAdminOrAgent(TicketCommentAddedEvent comment, TicketCommentAddedEventRest presented)
        {
            return presented.Origin.User != null && comment.ByAdminOrAgent.GetValueOrDefault();
        }
    }
}
