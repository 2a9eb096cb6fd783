/*
 * Extends the core module configuration contract with a read-only system name.
 */
using Tallarel.BusinessView.App.Helper;
using Tallarel.Core.App;

namespace Tallarel.BusinessView.App
{
    public interface IBVModuleConfig : ICoreModuleConfig
    {
        string SystemName { get; }
    }
}
