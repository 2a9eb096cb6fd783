/*
 * Converts a proxy-layer WebsiteGroup into the REST widget-configuration WebsiteGroup, carrying
 * only its Name; the RestWebsiteGroup alias keeps the two same-named types apart.
 */
using Tallarel.SecurityDashboard.nVision.Proxy;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestWebsiteGroup = Tallarel.SecurityDashboard.RestModels.Widget.Configuration.WebsiteGroup;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.WidgetConfigurations
{
    public class WebsiteGroupPresenter : IPresenter<WebsiteGroup, RestWebsiteGroup>
    {
        public RestWebsiteGroup Present(WebsiteGroup presentable)
        {
            return new RestWebsiteGroup
            {
                Name = presentable.Name
            };
        }

    }
}
