/*
 * Contract for recording courier method call timings and reading per-method aggregates of them.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Diagnostics
{
  public interface ICourierInterceptorLogger
  {
    void AddMethodCall(CourierMethodCallLogEntry courierMethodCallLogEntry);

    IEnumerable<CourierMethodCallStats> Statistics();
  }
}
