/*
 * Contract that returns the license information as a LicenseModel.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.Core.Domain.Interface.Settings
{
    public interface INVisionLicenseService
    {
        LicenseModel Get();
    }
}
