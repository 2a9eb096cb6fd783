/*
 * A WidgetDataException naming the map id; a null id interpolates as empty text.
 */
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Exceptions
{
    public class MapNotFoundException : WidgetDataException
    {
        public MapNotFoundException(int? mapId) : base($"Map with id {mapId} not found!") { }
    }
}
