/*
 * Contract with a single Get call that returns the NVisionSettings.
 */
using Tallarel.Core.Domain.Model.Courier.Settings;

namespace Tallarel.Core.Domain.Interface.Courier.Modules
{
    public interface ISettingsRemoteModule
    {
        NVisionSettings Get();
    }
}
