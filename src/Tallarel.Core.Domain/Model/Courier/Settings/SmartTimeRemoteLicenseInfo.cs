/*
 * Carries SmartTime trial state: active and expired flags, a day count and an optional end date.
 */
using System;

namespace Tallarel.Core.Domain.Model.Courier.Settings {
    public class SmartTimeRemoteLicenseInfo {
        public bool TrialActive { get; set; }
        public int TrialDays { get; set; }
        public DateTime? TrialEndDate { get; set; }
        public bool TrialExpired { get; set; }
    }
}
