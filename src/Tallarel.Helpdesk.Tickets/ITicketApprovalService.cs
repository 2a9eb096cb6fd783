namespace Tallarel.Helpdesk.Tickets
{
    using Tallarel.Helpdesk.DomainModel.Approvals;
    using Tallarel.Helpdesk.DomainModel.Tickets;

    public interface ITicketApprovalService
    {
        void FillTicket(Ticket ticket, ApprovalTemplate template);

        /// <summary>
        /// Each pair names the template position (by its order) and the user chosen to approve there.
        /// </summary>
        void FillTicket(Ticket ticket, ApprovalTemplate template, (int Order, int IdUser)[] chosenApprovers);
    }
}
