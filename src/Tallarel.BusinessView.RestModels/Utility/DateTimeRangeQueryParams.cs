/*
 * Optional From and To bounds with UTC offsets, for date range queries.
 */
using System;

namespace Tallarel.BusinessView.RestModels.Utility
{
    public class DateTimeRangeQueryParams
    {
        public DateTimeOffset? From { get; set; }
        public DateTimeOffset? To { get; set; }
    }
}
