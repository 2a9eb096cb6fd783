/*
 * Generic contract that returns a stats model for the range from-to; out variance allows covariant
 * use.
 */
using System;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.DateRange
{
    public interface IWithDateRangeStatService<out TModel>
    {
        TModel Get(DateTime from, DateTime to);
    }
}
