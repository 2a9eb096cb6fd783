/*
 * Discards every request entry and reports no statistics; the Installer registers it when the REST
 * logger is disabled.
 */
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Diagnostics
{
  internal class NullRestLogger : IRestLogger
  {
    public void AddRequestLogEntry(RequestLogEntry requestLogEntry)
    {
    }

    public IEnumerable<RestStatsEntry> Statistics()
    {
      return Enumerable.Empty<RestStatsEntry>();
    }
  }
}
