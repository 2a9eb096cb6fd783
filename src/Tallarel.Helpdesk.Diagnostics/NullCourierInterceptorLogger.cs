/*
 * No-op courier logger: it discards recorded calls, and Statistics always returns an empty
 * sequence, so it meets the interface without collecting anything.
 */
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Diagnostics
{
  public class NullCourierInterceptorLogger : ICourierInterceptorLogger
  {
    public void AddMethodCall(CourierMethodCallLogEntry courierMethodCallLogEntry)
    {
    }

    public IEnumerable<CourierMethodCallStats> Statistics()
    {
      return Enumerable.Empty<CourierMethodCallStats>();
    }
  }
}
