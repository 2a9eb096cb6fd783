/*
 * Chooses between internal and public comment notifications for TicketCommentAdded events. It
 * loads the stored comment event by the domain event's CommentId and reads its IsInternal flag.
 * For a user or automation origin, it hands the domain event to the matching generator and then
 * saves the unit of work. Any other origin ends the handler without generating or saving.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.GeneralNotifications.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.GeneralNotifications.Tickets
{
    public class AddNotificationsAfterTicketCommentAdded : IHandle<TicketCommentAdded>
    {
        /// <summary>
        /// Called for internal comments whether the origin is a user or automation.
        /// </summary>
        private readonly TicketInternalCommentAddedNotificationsGenerator _internalCommentAddedByUserGenerator;
        private readonly TicketPublicCommentAddedNotificationsGenerator _publicCommentAddedGenerator;
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly IUnitOfWork _unitOfWork;

        public AddNotificationsAfterTicketCommentAdded(TicketPublicCommentAddedNotificationsGenerator publicCommentAddedGenerator,
                                                       TicketInternalCommentAddedNotificationsGenerator internalCommentAddedByUserGenerator,
                                                       IUnitOfWork unitOfWork,
                                                       ITicketEventRepository ticketEventRepository)
        {
            _publicCommentAddedGenerator = publicCommentAddedGenerator;
            _internalCommentAddedByUserGenerator = internalCommentAddedByUserGenerator;
            _unitOfWork = unitOfWork;
            _ticketEventRepository = ticketEventRepository;
        }

        public void Handle(TicketCommentAdded domainEvent)
        {
            // The lookup runs before the origin check, so it happens even for origins that are
            // later ignored. The cast throws InvalidCastException if Get returns an event of
            // another type.
            var ticketComment = (TicketCommentAddedEvent)_ticketEventRepository.Get(domainEvent.CommentId);

            switch (domainEvent.Origin.Type)
            {
                case OriginType.User:
                case OriginType.Automation:

                    // Anything other than false, including null if the flag is nullable, takes the
                    // internal branch.
                    if (ticketComment.IsInternal != false)
                    {
                        _internalCommentAddedByUserGenerator.CreateNotifications(domainEvent);
                    }
                    else
                    {
                        _publicCommentAddedGenerator.CreateNotifications(domainEvent);

                    }
                    break;
                default:
                    return;
            }

            _unitOfWork.SaveChanges();
        }
    }
}
