/*
 * Turns a relative date range choice into the UTC instant where that range starts, counted back
 * from SystemTime.UtcNow at the moment of the call, so the same value gives a later instant on
 * each later call.
 */
using System;
using Tallarel.Core.Domain.Model.Utils.Time;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters
{
    public static class DateFilterTypeExtensions
    {
        public static DateTime GetSinceDate(this DateFilterType dateFilterType)
        {
            // For example, if UtcNow is noon, Last12Hours returns midnight of that day and
            // Last48Hours returns noon two days earlier.
            switch (dateFilterType)
            {
                case DateFilterType.Last12Hours:
                    return SystemTime.UtcNow.AddHours(-12);
                case DateFilterType.Last24Hours:
                    return SystemTime.UtcNow.AddHours(-24);
                case DateFilterType.Last48Hours:
                    return SystemTime.UtcNow.AddHours(-48);
                case DateFilterType.Last7Days:
                    return SystemTime.UtcNow.AddDays(-7);
                case DateFilterType.Last30Days:
                    return SystemTime.UtcNow.AddDays(-30);
                // AddYears works by calendar rather than by a fixed count of days, unlike
                // Last30Days, which is always exactly thirty days back.
                case DateFilterType.LastYear:
                    return SystemTime.UtcNow.AddYears(-1);
                // Any value without a case above throws instead of falling back to a default
                // range.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
