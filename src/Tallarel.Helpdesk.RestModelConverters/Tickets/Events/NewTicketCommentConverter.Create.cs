using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.Tickets.Extensions;
using Tallarel.nVision.Web.Exceptions;
using File = Tallarel.Helpdesk.DomainModel.Files.File;

namespace Tallarel.Helpdesk.RestModelConverters.Tickets.Events
{
    internal partial class NewTicketCommentConverter
    {
        /// <summary>
        /// An agent's comment may also point at knowledge-base articles and be internal.
        /// </summary>
        private TicketCommentAddedEvent CreateTicketCommentAsAgent(NewTicketCommentByAgent restModel, Ticket ticket)
        {
            var articles = (restModel.Articles ?? Enumerable.Empty<string>())
                .Select(id => _articleRepository.Get(ParseId<Article>(id))).ToList();
            return CreateComment(restModel, ticket, articles, restModel.IsInternal);
        }

        /// <summary>
        /// An end user's comment is always public and carries no articles.
        /// </summary>
        private TicketCommentAddedEvent CreateTicketCommentAsEndUser(NewTicketCommentByEndUser restModel, Ticket ticket)
        {
            return CreateComment(restModel, ticket, null, false);
        }

        /// <summary>
        /// The content is sanitized and its plain text kept for searching; attachments and inline
        /// images are the uploaded files named by id.
        /// </summary>
        private TicketCommentAddedEvent CreateComment(NewTicketCommentByEndUser restModel, Ticket ticket, List<Article> articles, bool isInternal)
        {
            var content = _sanitizer.Sanitize(restModel.Content);
            var comment = new TicketCommentAddedEvent(_originContext.Origin, ticket, content, content?.ExtractSearchPhrases(),
                null, articles, isInternal);
            comment.AddAttachments(GetFiles(restModel.Attachments));
            comment.AddImages(GetFiles(restModel.Images));
            return comment;
        }

        private IEnumerable<File> GetFiles(IEnumerable<string> ids)
        {
            return (ids ?? Enumerable.Empty<string>()).Select(id => _fileRepository.Get(ParseId<File>(id))).ToList();
        }

        private static Guid ParseId<T>(string id)
        {
            Require.IsTrue<ArgumentException<T>>(Guid.TryParse(id, out var guid),
                () => new ArgumentException<T>($"{typeof(T).Name} identifier is invalid '{id}'"));
            return guid;
        }
    }
}
