/*
 * Supplies the cleanup entries CleanUpService enumerates twice per run.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.CleanUp.Config
{
    public interface ICleanUpConfig
    {
        IEnumerable<CleanUpConfig> CleanUpConfigs { get; }
    }
}
