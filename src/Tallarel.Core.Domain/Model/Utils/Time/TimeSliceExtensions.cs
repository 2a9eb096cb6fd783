/*
 * Tests membership in a half-open range: From is included, To is excluded.
 */
using System;

namespace Tallarel.Core.Domain.Model.Utils.Time
{
  public static class TimeSliceExtensions
  {
    public static bool Contains(this TimeSlice slice, DateTime dt)
    {
      return slice.From <= dt && dt < slice.To;
    }
  }
}
