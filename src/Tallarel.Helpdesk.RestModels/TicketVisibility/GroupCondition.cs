/*
 * Requester user-group condition: the constructor sets Type to "RequesterUserGroup", and Arguments
 * holds integer group ids.
 */
namespace Tallarel.Helpdesk.RestModels.TicketVisibility
{
    public class GroupCondition : BaseCondition
    {
        public GroupCondition()
        {
            Type = "RequesterUserGroup";
        }

        public int[] Arguments { get; set; }
    }
}
