/*
 * Per-module settings keyed by module name; a null Enabled means unset.
 */
namespace Tallarel.nVisionDotNet.Common.Api.Modules;

public class ModuleSettings : Dictionary<string, ModuleSetting>;

public class ModuleSetting
{
    public bool? Enabled { get; set; }
}
