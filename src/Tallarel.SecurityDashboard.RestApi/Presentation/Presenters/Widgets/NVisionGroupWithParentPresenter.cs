/*
 * Converts a proxy GroupWithParent into the NVisionGroupWithParent REST model, renaming GroupType
 * to Type and GroupId to Id, and walks up the Parent chain so that every ancestor is copied too.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.RestModels.Widget;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets
{
    public class NVisionGroupWithParentPresenter : IPresenter<GroupWithParent, NVisionGroupWithParent>
    {
        public NVisionGroupWithParent Present(GroupWithParent presentable)
        {
            // A null input gives null, and this is also where the recursion stops at the top of
            // the chain.
            if (presentable == null)
            {
                return null;
            }

            // Parent is built by calling Present again. For example, a group with two ancestors
            // yields three nested objects, and the topmost of them has Parent null.
            return new NVisionGroupWithParent
            {
                Type = presentable.GroupType,
                Id = presentable.GroupId,
                Name = presentable.Name,
                Parent = presentable.Parent != null ? Present(presentable.Parent) : null
            };
        }
    }
}
