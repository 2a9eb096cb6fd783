/*
 * The server clock time plus a nullable TrialEndDate, so clients can compare the two.
 */
using System;

namespace Tallarel.BusinessView.RestModels.Settings
{
    public class LicenseInfo
    {
        public DateTime ServerDateTime { get; set; }
        public DateTime? TrialEndDate { get; set; }
    }
}
