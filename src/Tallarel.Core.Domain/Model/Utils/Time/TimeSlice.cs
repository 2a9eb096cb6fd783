/*
 * Holds a fixed time range whose ends must share one DateTimeKind; a mismatch throws
 * ArgumentException, while From later than To is accepted.
 */
using System;

namespace Tallarel.Core.Domain.Model.Utils.Time
{
  public struct TimeSlice
  {
    public readonly DateTime From;
    public readonly DateTime To;

    public TimeSlice(DateTime from, DateTime to)
    {
      if (from.Kind != to.Kind)
      {
        throw new ArgumentException($"Date kinds do not match: from:'{from.Kind}' != to:'{to.Kind}' ");
      }
      From = @from;
      To = to;
    }
  }
}
