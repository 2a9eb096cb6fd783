/*
 * Splits a combined NVisionModules value into single flags by parsing the enum's text form; for
 * example, A|B prints as "A, B" and yields [A, B], and zero yields an empty array. CheckFlag is
 * true when any bit of flag is set.
 */
using System;
using System.Linq;

namespace Tallarel.Core.Domain.Model.Courier.Settings.License {
    public static class NVisionModulesExtensions {
        public static NVisionModules[] AsModulesArray(this NVisionModules modules) 
            => modules == 0
             ? Array.Empty<NVisionModules>()
             : modules.ToString()
                .Split(new[] { "," }, StringSplitOptions.None)
                .Select(module => (NVisionModules)Enum.Parse(typeof(NVisionModules), module))
                .ToArray();
        public static bool CheckFlag(this NVisionModules modules, NVisionModules flag) => (modules & flag) != 0;
    }
}
