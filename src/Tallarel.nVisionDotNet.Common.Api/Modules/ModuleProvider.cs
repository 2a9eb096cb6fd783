/*
 * Keeps the module infos and the loaded module instances together.
 */
using Tallarel.nVisionDotNet.Common.App.Modules;

namespace Tallarel.nVisionDotNet.Common.Api.Modules;

public record ModuleProvider(
    IReadOnlyCollection<ModuleInfo> ModuleInfos,
    IReadOnlyCollection<IModule> Modules) : IModuleInfoProvider;
