/*
 * Reads the nVision settings and reduces their SmartTime section to a SmartTimeLicenseInfo. A
 * missing section means no trial and not expired. An active trial copies all four trial fields. An
 * inactive one keeps only the expired flag.
 */
using System;
using Tallarel.BusinessView.Domain.Model.Settings;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.Domain
{
    public static class LicenseInfoExtensions
    {

        public static SmartTimeLicenseInfo GetLicenseInfo(this INVisionSettingsService nVisionSettingsService)
        {
            var settings = nVisionSettingsService.Get(true);
            
            if (settings.SmartTime == null)
                return new SmartTimeLicenseInfo()
                {
                    TrialActive = false,
                    TrialExpired = false
                };
            
            if (settings.SmartTime.TrialActive)
            {
                // An active trial must carry an end date; without one an exception is thrown
                // instead of returning a partial result.
                if (!settings.SmartTime.TrialEndDate.HasValue)
                    throw new ArgumentException<Core.Domain.Model.Courier.Settings.NVisionSettings>("Missing SmartTime TrialEndDate", ExceptionType.Undefined);

                return new SmartTimeLicenseInfo
                {
                    TrialActive = settings.SmartTime.TrialActive,
                    TrialExpired = settings.SmartTime.TrialExpired,
                    TrialEndDate = settings.SmartTime.TrialEndDate,
                    TrialDays = settings.SmartTime.TrialDays
                };
            }

            // For an inactive trial, TrialDays and TrialEndDate keep their defaults, 0 and null.
            return new SmartTimeLicenseInfo
            {
                TrialActive = false,
                TrialExpired = settings.SmartTime.TrialExpired
            };
        }
    }
}
