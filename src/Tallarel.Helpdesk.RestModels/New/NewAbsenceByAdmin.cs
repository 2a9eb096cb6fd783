/*
 * Extends NewAbsence with the absent user's id and a flag for extended access to tickets.
 */
namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewAbsenceByAdmin : NewAbsence
    {
        public int AbsentUserId { get; set; }
        public bool ExtendedAccessToTickets { get; set; }
    }
}
