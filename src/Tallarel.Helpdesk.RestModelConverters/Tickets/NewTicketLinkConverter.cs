/*
 * Builds a TicketLink from a NewTicketLink model, stamping it with the current user from the
 * origin context, loading the source and target tickets by id from the ticket repository, and
 * copying the link type and note as given.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.Tickets;
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.RestModelConverters.Tickets;

public class NewTicketLinkConverter : IRestModelConverter<NewTicketLink, TicketLink>
{
    private readonly ITicketRepository _ticketRepository;
    private readonly IOriginContext _originContext;

    public NewTicketLinkConverter(ITicketRepository ticketRepository, IOriginContext originContext)
    {
        _ticketRepository = ticketRepository;
        _originContext = originContext;
    }

    public TicketLink Convert(NewTicketLink model)
    {
        return new TicketLink(
            _originContext.CurrentUser(),
            model.TicketLinkType,
            _ticketRepository.Get(model.TicketId),
            _ticketRepository.Get(model.TargetTicketId),
            model.Note);
    }
}
