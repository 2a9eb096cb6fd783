/*
 * Sends the email produced by AfterTicketCreatedTemplate when a TicketAdded event is handled. The
 * ticket-created event is fetched from the ticket event repository with an id filter on the
 * event's TicketCreatedEventId. If it is found, the settings, a ticket URI and the event fill the
 * template. The produced email is stamped with its addressee, message id and the created event;
 * the stamp is added, the email is sent and the unit of work is saved.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.Email;
using Tallarel.Helpdesk.Email.Configuration;
using Tallarel.Helpdesk.Email.DomainEvents;
using Tallarel.Helpdesk.Email.Persistence;
using Tallarel.Helpdesk.Email.Templates;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Settings;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Tickets.Filters;
using Tallarel.Helpdesk.Tickets.Ordering;
using Tallarel.Helpdesk.UnitOfWork;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Email.Url;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class SendEmailOnTicketAdded : IHandle<TicketAdded>
    {
        private readonly IEmailSender _sender;
        private readonly IEmailStampRepository _emailStampRepository;
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly ISettingsService _settingsService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;
        private readonly AfterTicketCreatedTemplate _template;
        private readonly UrlGenerator _urlGenerator;

        public SendEmailOnTicketAdded(IUnitOfWork uow,
            IEmailSender sender,
            IEmailStampRepository emailStampRepository,
            ITicketEventRepository ticketEventRepository,
            ISettingsService settingsService,
            IUserService userService,
            AfterTicketCreatedTemplate template,
            IEmailConfiguration emailConfiguration)
        {
            _unitOfWork = uow;
            _sender = sender;
            _emailStampRepository = emailStampRepository;
            _ticketEventRepository = ticketEventRepository;
            _settingsService = settingsService;
            _userService = userService;
            _template = template;
            _urlGenerator = new UrlGenerator(emailConfiguration);
        }

        public void Handle(TicketAdded domainEvent)
        {
            var ticketEventCreationDateOrder = new TicketEventOrdering.CreationDateOrder(true);
            // SingleOrDefault returns null when no event has that id and throws if more than one
            // matches; a non-null event of another type makes the cast throw.
            var ticketCreatedEvent = (DomainModel.TicketEvents.TicketCreatedEvent)_ticketEventRepository
                .Get(
                    new[] { new TicketEventFilters.IdFilter(new[] { domainEvent.TicketCreatedEventId }) },
                    ticketEventCreationDateOrder)
                .SingleOrDefault();

            // A missing created event ends the handler silently: nothing is sent, stamped or
            // saved.
            if (ticketCreatedEvent != null)
            {
                var settings = _settingsService.Get();
                var ticketUri = _urlGenerator.GetTicketUri(ticketCreatedEvent.Ticket);
                var email = _template.Produce(new AfterTicketCreatedTemplate.TemplateData(
                    ticketCreatedEvent,
                    settings,
                    ticketUri));

                // The display name is dropped from To so that only the bare address is compared
                // with user emails; exactly one user must match, or Single throws.
                var address = new System.Net.Mail.MailAddress(email.To).Address;
                var emailStamp = new OutgoingEmailStamp(_userService.GetUsers().Single(u => u.Email == address), email.MessageId, ticketCreatedEvent);
                _emailStampRepository.Add(emailStamp);
                _sender.Send(email);
                // Saving comes last, so the stamp added above is committed only after Send
                // returns.
                _unitOfWork.SaveChanges();
            }
        }
    }
}
