namespace Tallarel.nVisionDotNet.Common.App.Modules;

/// <summary>
/// What the module loader found about a module: its name, the assembly that holds it, whether it is
/// enabled and the assemblies that hold its API.
/// </summary>
public record ModuleInfo(string Name, string AssemblyName, bool IsEnabled, IReadOnlyCollection<string> ApiAssemblyNames);
