/*
 * Answers a license-information query by asking the injected remote license module for its model,
 * returning a default model when the module returns null. The query's contents are never read, and
 * the lookup runs synchronously before its result is wrapped in an already-completed task.
 */
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Query.Settings.License;
using System.Threading.Tasks;

namespace Tallarel.Core.CQHandle.Query.Settings.License
{
    public class LicenseInfoQueryHandler : BaseHandler, IQueryHandler<LicenseInfoQuery, LicenseModel>
    {
        private readonly ILicenseRemoteModule _licenseInfoService;

        public LicenseInfoQueryHandler(ILicenseRemoteModule licenseInfoService)
        {
            _licenseInfoService = licenseInfoService;
        }

        public Task<LicenseModel> HandleQuery(LicenseInfoQuery query)
        {
            LicenseModel result = GetLicenseInfo();

            return Task.FromResult(result);
        }

        private LicenseModel GetLicenseInfo()
        {
            var licenseInfo = _licenseInfoService.GetLicenseInfo();
            if (licenseInfo != null)
            {
                return licenseInfo;
            }

            // When the module returns null, the caller gets a model with both flags false and
            // Modules set to None instead of null.
            return new LicenseModel
            {
                IsFreemium = false,
                IsServiceAgreement = false,
                Modules = NVisionModules.None,
            };
        }
    }
}
