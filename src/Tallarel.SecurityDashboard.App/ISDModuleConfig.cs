using Tallarel.Core.App;

namespace Tallarel.SecurityDashboard.App
{
    /// <summary>
    /// Configuration contract of the dashboard module: the core module settings.
    /// </summary>
    public interface ISDModuleConfig : ICoreModuleConfig
    {
    }
}
