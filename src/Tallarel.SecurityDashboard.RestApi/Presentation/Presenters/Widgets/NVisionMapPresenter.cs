/*
 * Maps a proxy AtlasTreeNode onto the NVisionMap REST model by copying its Id, Name and Type under
 * the same names.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.RestModels.Widget;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Widgets
{
    public class NVisionMapPresenter : IPresenter<AtlasTreeNode, NVisionMap>
    {
        public NVisionMap Present(AtlasTreeNode presentable)
        {
            // A missing node maps to null instead of throwing, so callers can pass through an
            // absent map.
            if (presentable == null)
            {
                return null;
            }

            return new NVisionMap
            {
                Id = presentable.Id,
                Name = presentable.Name,
                Type = presentable.Type
            };
        }
    }
}
