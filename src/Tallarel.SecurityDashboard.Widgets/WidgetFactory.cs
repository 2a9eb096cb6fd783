/*
 * Builds a widget by scanning the assembly that defines Widget for a concrete subclass whose class
 * name equals the given string.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using System;
using System.Linq;
using System.Reflection;

namespace Tallarel.SecurityDashboard.Widgets
{
    public class WidgetFactory : IWidgetFactory
    {
        public Widget CreateWidget(string widgetType)
        {
            // The match is case-sensitive on the simple Name, and the first match wins; an unknown
            // name throws NotSupportedException.
            Type type = typeof(Widget).Assembly.GetTypes().Where(myType => myType.IsClass && !myType.IsAbstract && myType.IsSubclassOf(typeof(Widget))).FirstOrDefault(t => t.Name == widgetType);

            if (type == null)
            {
                throw new NotSupportedException("Invalid widget type!");
            }

            return (Widget)Activator.CreateInstance(type);
        }
    }
}
