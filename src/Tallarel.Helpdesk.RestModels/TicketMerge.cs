/*
 * Carries a merge request as two strings, Reason and With.
 */
namespace Tallarel.Helpdesk.RestModels
{
    public class TicketMerge
    {
        public string Reason { get; set; }
        public string With { get; set; }
    }
}
