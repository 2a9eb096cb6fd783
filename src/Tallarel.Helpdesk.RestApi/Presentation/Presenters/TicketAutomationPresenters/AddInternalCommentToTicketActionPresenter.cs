/*
 * Turns an internal-comment ticket action into a REST action whose argument holds the comment
 * subject plus presented attachments and articles. The shared fields come from the base presenter
 * first, and this class then builds the argument, passing each file and article to its injected
 * presenter.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.RestModels.Resources.Articles;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.Helpdesk.RestModels.Resources.Files;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Action = Tallarel.Helpdesk.RestModels.Resources.Automation.Action;
using Article = Tallarel.Helpdesk.DomainModel.Articles.Article;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class AddInternalCommentToTicketActionPresenter : ATicketActionPresenter<AddInternalCommentToTicketAction, Action<CommentArgument>>
    {
        private readonly IPresenter<Tallarel.Helpdesk.DomainModel.Files.File, Tallarel.Helpdesk.RestModels.Resources.Files.File> _filePresenter;
        private readonly IPresenter<Article, ArticleSimple> _articlePresenter;

        public AddInternalCommentToTicketActionPresenter(IPresenter<Tallarel.Helpdesk.DomainModel.Files.File, Tallarel.Helpdesk.RestModels.Resources.Files.File> filePresenter, IPresenter<Article, ArticleSimple> articlePresenter)
        {
            _filePresenter = filePresenter;
            _articlePresenter = articlePresenter;
        }

        /// <summary>
        /// Builds the comment argument with its subject, attachments and linked articles.
        /// </summary>
        public override Action<CommentArgument> Present(AddInternalCommentToTicketAction action)
        {
            // The base call must come first because it creates the DTO and fills in the identity,
            // type and deleted flag, which this override then extends.
            var rest = base.Present(action);

            // A null attachment or article list becomes an empty array, so the response always
            // carries arrays. For example, null Attachments gives Attachments = [] instead of null
            // or an exception from Select.
            rest.Argument = new CommentArgument
                            {
                                Subject = action.CommentSubject,
                                Attachments = (action.Attachments ?? new Tallarel.Helpdesk.DomainModel.Files.File[0]).Select(_filePresenter.Present).ToArray(),
                                Articles = (action.Articles ?? new Article[0]).Select(_articlePresenter.Present).ToArray()
                            };

            return rest;
        }
    }
}
