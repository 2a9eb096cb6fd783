/*
 * Marks a module that names other modules it must be ordered after.
 */
namespace Tallarel.nVisionDotNet.Common.Api.Modules;

public interface IDependentModule : IModule
{
    IReadOnlyCollection<string> ModuleDependencies { get; }
}
