/*
 * Holds the settings of a 2 by 2 Network widget for viewing events: an optional map and a set of
 * EventImportance values. The set is kept in a private comma-separated string of enum names and
 * exposed through an unmapped enumerable that joins on write and splits and parses on read.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.nVision.Web.DomainCore.Attributes;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.Shared.Network;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Network
{
    /// <summary>
    /// Represents Events Viewer widget.
    /// </summary>
    public class EventsViewerWidget : Widget
    {
        #region Private Properties

        /// <summary>
        /// Backing text of EventImportance names joined by commas; null or empty means none
        /// selected.
        /// </summary>
        [NonPublicColumn]
        private string EventImportance { get; set; }
        #endregion

        #region Public Properties

        [NotMapped]
        public IEnumerable<EventImportance> IncludedEventImportances
        {
            get
            {
                if(!string.IsNullOrEmpty(EventImportance))
                {
                    // Each token goes through Enum.Parse, which throws ArgumentException for a
                    // name that matches no member. Each read returns a new list.
                    var includedEventImportances = EventImportance.Split(
                        ','
                    )
                        .Select(
                            v =>
                                (EventImportance)Enum.Parse(
                                    typeof(EventImportance), v
                                )
                        )
                        .ToList();

                    return includedEventImportances;
                }

                return Enumerable.Empty<EventImportance>();
            }
            set
            {
                // Null stays null. An empty sequence stores "", which the getter also reads as
                // empty.
                EventImportance = value != null ? string.Join(",", value) : null;
            }
        }

        /// <summary>
        /// Nullable, so no chosen map is stored as null.
        /// </summary>
        public int? MapId { get; set; }
        public override NVisionModules NVisionModule => NVisionModules.Network;
        public override int Height => 2;
        public override int Width => 2;
        #endregion
    }
}
