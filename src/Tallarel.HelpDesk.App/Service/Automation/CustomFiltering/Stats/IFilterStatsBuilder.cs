/*
 * Internal contract whose one method yields statistics as pairs of Guid keys and integer values.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.HelpDesk.App.Service.Automation.CustomFiltering.Stats
{
    internal interface IFilterStatsBuilder
    {
        IEnumerable<KeyValuePair<Guid, int>> BuildStats();
    }
}
