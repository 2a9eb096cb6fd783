/*
 * Five kinds of ticket link, numbered 0–4, with Relation as the default.
 */
namespace Tallarel.Helpdesk.DomainModel.Tickets
{
    public enum TicketLinkType
    {
        Relation, 
        Blocking, 
        Duplication,
        Causation, 
        Continuation
    }
}
