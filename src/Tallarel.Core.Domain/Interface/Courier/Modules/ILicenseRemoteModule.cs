/*
 * Contract with a single call that returns the license information as a LicenseModel.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.Core.Domain.Interface.Courier.Modules
{
    public interface ILicenseRemoteModule
    {
        LicenseModel GetLicenseInfo();
    }
}
