/*
 * Maps license information to the REST LicenseInfo, pairing the trial end date with the server's
 * current UTC time.
 */
using System;
using Tallarel.BusinessView.Domain.Model.Settings;
using Tallarel.BusinessView.RestModels.Settings;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.Settings
{
    public class LicenseInfoPresenter : IPresenter<SmartTimeLicenseInfo, LicenseInfo>
    {
        public LicenseInfo Present(SmartTimeLicenseInfo presentable)
        {
            // A null input returns null, so no server time is produced when license info is
            // absent.
            if (presentable == null)
                return null;
            
            // ServerDateTime is read at each call, so presenting the same input twice gives two
            // different timestamps.
            return new LicenseInfo
            {
                ServerDateTime = DateTime.UtcNow,
                TrialEndDate = presentable.TrialEndDate
            };
        }
    }
}
