/*
 * Contract for recording REST request log entries and reading per-endpoint aggregates of them.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Diagnostics
{
  public interface IRestLogger
  {
    void AddRequestLogEntry(RequestLogEntry requestLogEntry);

    IEnumerable<RestStatsEntry> Statistics();
  }
}
