/*
 * Routes a widget to the data service registered in the Windsor container for its concrete type.
 * It then calls that service's GetData through reflection.
 */
using Tallarel.nVision.Web.DomainCore.Attributes;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Castle.Windsor;

namespace Tallarel.SecurityDashboard.nVision.Proxy
{
    public class WidgetDataServiceFacade : IWidgetDataServiceFacade
    {
        private readonly IWindsorContainer _container;

        public WidgetDataServiceFacade(IWindsorContainer container)
        {
            _container = container;
        }

        public object GetData<TWidget>(in TWidget widget, object ordering) where TWidget : Widget
        {
            var widgetType = ProxyTypeResolver.GetUnderlyingType(widget);
            // Closes IWidgetDataService<> over the resolved type, so each widget type needs a
            // container registration or Resolve fails.
            var serviceType = typeof(IWidgetDataService<>).MakeGenericType(widgetType);
            var service = _container.Resolve(serviceType);
            var getDataMethod = serviceType.GetMethod("GetData");

            // Reflection wraps any exception thrown by GetData in a TargetInvocationException.
            return getDataMethod.Invoke(service, new object[] { widget, ordering });
        }
    }
}
