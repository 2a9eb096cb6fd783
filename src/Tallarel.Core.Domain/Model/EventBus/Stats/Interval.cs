/*
 * Granularity choices for load statistics, ranging from seconds up to days.
 */
namespace Tallarel.Core.Domain.Model.EventBus.Stats;

public enum Interval
{
    Second,
    Minute,
    Hour,
    Day
}
