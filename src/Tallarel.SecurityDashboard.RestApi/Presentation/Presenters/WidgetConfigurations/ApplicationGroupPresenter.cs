/*
 * Turns a domain application group into the widget-configuration ApplicationGroup; the REST model
 * has only a Name, and that Name is filled from the domain group's Id, so clients see the
 * identifier as the name.
 */
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.WidgetConfigurations
{
    public class ApplicationGroupPresenter : IPresenter<ApplicationGroup, Tallarel.SecurityDashboard.RestModels.Widget.Configuration.ApplicationGroup>
    {
        public Tallarel.SecurityDashboard.RestModels.Widget.Configuration.ApplicationGroup Present(ApplicationGroup presentable)
        {
            return new Tallarel.SecurityDashboard.RestModels.Widget.Configuration.ApplicationGroup()
            {
                Name = presentable.Id,
            };
        }
    }
}
