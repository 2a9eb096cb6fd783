/*
 * A sample of bus load at one Moment: counts of creations, handles and pending events, all marked
 * Required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain.Model.EventBus.Stats {
    public class LoadStats {
        [Required]
        public long Creations { get; set; }

        [Required]
        public long Handles { get; set; }

        [Required]
        public DateTime Moment { get; set; }

        [Required]
        public long Pending { get; set; }
    }
}
