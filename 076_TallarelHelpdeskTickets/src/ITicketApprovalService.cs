namespace Tallarel.Helpdesk.Tickets
{
    using Tallarel.Helpdesk.DomainModel.Approvals;
    using Tallarel.Helpdesk.DomainModel.Tickets;

    public interface ITicketApprovalService
    {
        void FillTicket(Ticket ticket, ApprovalTemplate template);

        /// <summary>
        /// Each pair names the approver chosen for one approval stage.
        /// </summary>
        void FillTicket(Ticket ticket, ApprovalTemplate template, (int approverId, int stageId)[] chosenApprovers);
    }
}
