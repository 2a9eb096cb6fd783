/*
 * A WidgetDataException naming a missing group either by type and id joined by a slash, as
 * "site/12", or by numeric id alone.
 */
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Exceptions
{
    public class GroupNotFoundException : WidgetDataException
    {
        public GroupNotFoundException(string groupType, string groupId) : base("Group with " + groupType + "/" + groupId + " not found!") { }
        public GroupNotFoundException(int groupId): base($"Group with {groupId} not found!") { }
    }
}
