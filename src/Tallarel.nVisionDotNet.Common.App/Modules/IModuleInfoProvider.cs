/*
 * Exposes a read-only collection of module descriptions.
 */
namespace Tallarel.nVisionDotNet.Common.App.Modules;

public interface IModuleInfoProvider
{
    IReadOnlyCollection<ModuleInfo> ModuleInfos { get; }
}
