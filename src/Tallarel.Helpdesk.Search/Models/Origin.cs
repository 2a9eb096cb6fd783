/*
 * Settable model for an origin: automation run id, origin type and optional user id.
 */
namespace Tallarel.Helpdesk.Search.Models
{
    public class Origin
    {
        public string AutomationRunId { get; set; }
        public string OriginType { get; set; }
        public int? UserId { get; set; }

        public Origin()
        {
        }
    }
}
