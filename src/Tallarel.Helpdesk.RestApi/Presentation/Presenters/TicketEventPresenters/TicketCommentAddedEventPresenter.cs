/*
 * Turns a domain comment-added ticket event into its REST form, adding the comment content,
 * attachments, linked articles and the internal flag to the fields the base presenter fills.
 * Attachments go through the presenter facade one at a time. Article links are checked against the
 * article repository so the client can tell which linked articles no longer exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.KnowledgeBase;
using DomainTicketCommentAddedEvent = Tallarel.Helpdesk.DomainModel.TicketEvents.TicketCommentAddedEvent;
using RestTicketCommentAddedEvent = Tallarel.Helpdesk.RestModels.Resources.TicketEvent.TicketCommentAddedEvent;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    public class TicketCommentAddedEventPresenter :
        ATicketEventPresenter<DomainTicketCommentAddedEvent, RestTicketCommentAddedEvent>
    {
        private readonly IArticleRepository _articleRepository;

        private readonly IPresenterFacade _presenter;

        public TicketCommentAddedEventPresenter(IPresenterFacade presenter, IArticleRepository articleRepository)
        {
            _presenter = presenter;
            _articleRepository = articleRepository;
        }

        public override RestTicketCommentAddedEvent Present(DomainTicketCommentAddedEvent e)
        {
            var presentable = base.Present(e);
            presentable.Content = e.Content;
            // A null attachment collection is presented as an empty list, not as null.
            presentable.Attachments = (e.Attachments ?? new DomainModel.Files.File[0])
                .Select(_presenter.Present<DomainModel.Files.File, RestModels.Resources.File>)
                .ToList();
            presentable.Articles = GetArticles(e.Articles).ToList();
            presentable.IsInternal = e.IsInternal;
            return presentable;
        }

        /// <summary>
        /// The repository query runs as soon as this method is called, but the returned sequence is
        /// lazy; the ToList in Present materialises it.
        /// </summary>
        private IEnumerable<RestModels.Resources.ArticleSimple> GetArticles(
            ICollection<CommentArticleLink> commentArticleLinks)
        {
            if (commentArticleLinks == null)
            {
                return Enumerable.Empty<RestModels.Resources.ArticleSimple>();
            }

            ArticleSpecification by = new ArticleSpecification
            {
                Id = commentArticleLinks.Select(commentArticleLink => commentArticleLink.ArticleId).ToArray()
            };
            HashSet<Guid> existingArticles = new HashSet<Guid>(_articleRepository.Get(by.AsEnumerableFilters())
                .Select(a => a.Id)
                .ToList());

            // Id, display id and title come from the link itself, so a deleted article still shows
            // its stored title. For links to A and B where the repository returns only A, B is
            // emitted with Removed true.
            return commentArticleLinks
                .Select(commentArticleLink => new RestModels.Resources.ArticleSimple
                {
                    Id = commentArticleLink.ArticleId.ToString(),
                    DisplayId = commentArticleLink.ArticleDisplayId,
                    Title = commentArticleLink.ArticleTitle,
                    Removed = !existingArticles.Contains(commentArticleLink.ArticleId)
                });
        }
    }
}
