/*
 * Defines a 2-by-2 Inventory widget. Its selected hardware change kinds are stored as one
 * comma-separated string and exposed as a typed enum list.
 */
using Tallarel.nVision.Web.DomainCore.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory
{
    public class HardwareConfigurationChangesWidget : Widget
    {
        [NotMapped]
        public IEnumerable<HardwareConfigurationChanges> HardwareResourcesChangeGroupIds
        {
            // Each read splits the stored string on commas and runs Enum.Parse on each part into a
            // new list; a part that names no member makes Enum.Parse throw. Null or empty storage
            // reads as an empty sequence.
            get
            {
                return !string.IsNullOrEmpty(HardwareResourcesChangeGroup)
                    ? HardwareResourcesChangeGroup.Split(',').Select(v => (HardwareConfigurationChanges)System.Enum.Parse(typeof(HardwareConfigurationChanges), v)).ToList()
                    : Enumerable.Empty<HardwareConfigurationChanges>();
            }
            // Values X and Y are stored as "X,Y", and null stores null.
            set
            {
                HardwareResourcesChangeGroup = value != null
                    ? string.Join(",", value)
                    : null;
            }
        }

        [NonPublicColumn]
        private string HardwareResourcesChangeGroup { get; set; }

        public int? MapId { get; set; }
        
        public override NVisionModules NVisionModule { get { return NVisionModules.Inventory; } }

        public override int Height { get { return 2; } }

        public override int Width { get { return 2; } }
    }
}
