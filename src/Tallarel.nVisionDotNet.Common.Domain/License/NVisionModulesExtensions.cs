/*
 * HasAnyFlag passes when any requested bit is set; the nullable HasFlag is false for null and
 * otherwise needs every bit of flag.
 */
namespace Tallarel.nVisionDotNet.Common.Domain.License;

public static class NVisionModulesExtensions
{
    public static bool HasAnyFlag(this NVisionModules modules, NVisionModules flag)
        => (modules & flag) != 0;

    public static bool HasFlag(this NVisionModules? modules, NVisionModules flag) =>
        modules.HasValue && modules.Value.HasFlag(flag);
}
