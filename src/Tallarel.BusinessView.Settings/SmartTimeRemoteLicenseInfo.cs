using System;

namespace Tallarel.BusinessView.Settings
{
    /// <summary>
    /// Plain holder for trial state: active flag, day count, optional end date and expired flag. It
    /// has no logic.
    /// </summary>
    public class SmartTimeRemoteLicenseInfo
    {
        public bool TrialActive { get; set; }

        public int TrialDays { get; set; }

        public DateTime? TrialEndDate { get; set; }

        public bool TrialExpired { get; set; }
    }
}
