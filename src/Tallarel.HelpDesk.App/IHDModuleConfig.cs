/*
 * Extends the core module configuration with one read-only flag, IgnoreDotsInIncomingEmails.
 */
using Tallarel.Core.App;

namespace Tallarel.HelpDesk.App
{
    public interface IHDModuleConfig : ICoreModuleConfig
    {
        bool IgnoreDotsInIncomingEmails { get; }
    }
}
