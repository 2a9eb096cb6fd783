/*
 * Base for widget data services: it holds the unit of work, and TestLicense checks that a widget's
 * dashboard is unlocked and that its nVision module is licensed.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Query.Settings.License;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public abstract class BaseWidgetDataService
    {
        protected readonly IUnitOfWork _unitOfWork;

        protected BaseWidgetDataService(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        protected LicenseModel GetLicenseModel()
        {
            return _unitOfWork
                .GetQueryResult<LicenseInfoQuery, LicenseModel>(new LicenseInfoQuery()).Result;
        }

        protected void TestLicense(Widget widget)
        {
            Require.IsFalse(widget.Dashboard.Locked, () => new DashboardLockedException());
            // Bitwise test: Modules 0b0101 with module 0b0100 gives 0b0100 and passes, while
            // module 0b0010 gives 0 and ModuleDisabledException. The license is queried again on
            // every call.
            Require.IsTrue((GetLicenseModel().Modules & widget.NVisionModule) != 0, () => new ModuleDisabledException(widget.NVisionModule));
        }
    }
}
