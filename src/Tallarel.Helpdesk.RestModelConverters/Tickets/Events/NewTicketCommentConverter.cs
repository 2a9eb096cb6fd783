/*
 * Builds a TicketCommentAddedEvent from a new-comment request. It first resolves the target
 * ticket, whose identifier may be a GUID or a ticket number. It then hands off to the agent or the
 * end-user builder, depending on the request's runtime type.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.DomainCore.Secure;

namespace Tallarel.Helpdesk.RestModelConverters.Tickets.Events
{
    internal partial class NewTicketCommentConverter : IRestModelConverter<NewTicketComment, TicketCommentAddedEvent>
    {
        private readonly IArticleRepository _articleRepository;
        private readonly IFileRepository _fileRepository;
        private readonly IOriginContext _originContext;
        private readonly ITicketRepository _ticketRepository;
        private readonly IWithFormattingSanitizer _sanitizer;

        public NewTicketCommentConverter(IOriginContext originContext, IFileRepository fileRepository,
            IArticleRepository articleRepository, ITicketRepository ticketRepository,
            IWithFormattingSanitizer sanitizer)
        {
            _originContext = originContext;
            _fileRepository = fileRepository;
            _articleRepository = articleRepository;
            _ticketRepository = ticketRepository;
            _sanitizer = sanitizer;
        }

        public TicketCommentAddedEvent Convert(NewTicketComment newTicketComment)
        {
            // The ticket is looked up before the comment type is checked, so even an unsupported
            // comment type triggers a repository lookup.
            Ticket ticket = GetTicket(newTicketComment.Id);
            // The agent type is tested first, so a request matching both checks is treated as an
            // agent comment.
            if (newTicketComment is NewTicketCommentByAgent)
            {
                return CreateTicketCommentAsAgent((NewTicketCommentByAgent)newTicketComment, ticket);
            }

            if (newTicketComment is NewTicketCommentByEndUser)
            {
                return CreateTicketCommentAsEndUser((NewTicketCommentByEndUser)newTicketComment, ticket);
            }

            // Reached only when the request is neither subtype, including the plain base type, and
            // the exception carries no message.
            throw new ArgumentOutOfRangeException();
        }

        private Ticket GetTicket(string identifier)
        {
            // GUID parsing is tried before number parsing. For example, "42" is not a GUID, so it
            // loads ticket number 42. "abc" matches neither and throws.
            if (Guid.TryParse(identifier, out var id))
            {
                return _ticketRepository.Get(id);
            }

            if (int.TryParse(identifier, out var number))
            {
                return _ticketRepository.Get(number);
            }

            throw new ArgumentException<Ticket>("cannot convert id");
        }
    }
}
