/*
 * Group updater keyed by Id that carries only the supervisor productivity-access change, unlike
 * the full UserGroupUpdater.
 */
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;



namespace Tallarel.BusinessView.Domain.Model.Users.Group
{
    public class UserGroupSupervisorAccessUpdater : IEntityUpdater<int, UserGroup>
    {
        public PropertyUpdater<bool> HasSupervisorAccessToProductivity { get; set; }

        public int Id { get; set; }
    }
}
