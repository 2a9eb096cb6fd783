/*
 * One point of load statistics: the creation, handle and pending counts at one moment.
 */
using System;

namespace Tallarel.Helpdesk.EventBus.Statistics
{
    public class LoadStats
    {
        public long Creations { get; set; }

        public long Handles { get; set; }

        public long Pending { get; set; }

        public DateTime Moment { get; set; }
    }
}
