/*
 * Fetches license information from the remote module once and keeps it in a static field, so all
 * instances share it for the life of the process; a null result is not kept, so the next Get
 * fetches again.
 */
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.Core.App.Service.Settings
{
    public class NVisionLicenseService : INVisionLicenseService
    {
        private static LicenseModel _cached;
        private readonly ILicenseRemoteModule _licenseInfoService;

        public NVisionLicenseService(ILicenseRemoteModule licenseInfoService)
        {
            _licenseInfoService = licenseInfoService;
        }

        public LicenseModel Get()
        {
            if (_cached != null)
                return _cached;

            _cached = _licenseInfoService.GetLicenseInfo();
            return _cached;
        }



    }
}
