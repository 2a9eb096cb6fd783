/*
 * Turns an update request for a newest-tickets widget into a BaseWidgetUpdater that can carry only
 * a label change. Convert loads the stored widget by key, then builds an EmptyWidgetUpdater from
 * the key, the REST widget type, the requested label and the stored label.
 */
using System;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk;
using Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Helpdesk
{
    internal class NewestTicketsWidgetUpdateConverter : IRestUpdateModelConverter<UpdateNewestTicketsWidget, BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public NewestTicketsWidgetUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateNewestTicketsWidget restModel)
        {

            // If Get returns null for an unknown key, reading its Label below throws.
            var currentWidget = _widgetRepository.Get(pkey);

            // Only the label is read from the request and from the stored widget; no other setting
            // is compared here.
            var result = new
                EmptyWidgetUpdater(pkey, typeof(
                    Tallarel.SecurityDashboard.RestModels.Widget.Helpdesk.NewestTicketsWidget), restModel.Label, currentWidget.Label);

            return result;
        }
    }
}
