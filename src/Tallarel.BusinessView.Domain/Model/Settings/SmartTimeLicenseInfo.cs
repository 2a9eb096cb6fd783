/*
 * SmartTime trial state as filled in by GetLicenseInfo from the nVision settings.
 */
using System;

namespace Tallarel.BusinessView.Domain.Model.Settings
{
    public class SmartTimeLicenseInfo
    {
        public bool TrialActive { get; set; }
        public int TrialDays { get; set; }
        public DateTime? TrialEndDate { get; set; }
        public bool TrialExpired { get; set; }
    }
}
