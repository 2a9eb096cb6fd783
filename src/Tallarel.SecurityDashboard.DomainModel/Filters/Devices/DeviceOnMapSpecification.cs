/*
 * Combines an optional map id and an optional text search into Device query filters.
 */
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.Filters.Devices;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DomainModel.Filters.Devices
{
    public class DeviceOnMapSpecification : ISpecification<Device>
    {
        public int? MapId { get; set; }

        public TextSearchSettings<DeviceOnMapSearchSpecification> Search { get; set; }

        /// <summary>
        /// Yields the map filter first and the search filter second, and an empty sequence when
        /// neither MapId nor Search is set. For example, MapId 7 with no Search yields one
        /// DeviceMapIdFilter(7).
        /// </summary>
        public IEnumerable<IFilter<Device>> AsEnumerableFilters()
        {
            if (MapId.HasValue)
            {
                yield return new DeviceMapIdFilter(MapId.Value);
            }
            
            if (Search != null)
            {
                yield return new DeviceSearchFilter(Search);
            }
        }
    }
}
