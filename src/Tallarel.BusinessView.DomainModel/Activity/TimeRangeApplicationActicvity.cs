/*
 * Carries one row of plain data that pairs an application with a duration and the start of its
 * unit; it has no behaviour of its own.
 */
using Tallarel.BusinessView.DomainModel.Applications;
using System;

namespace Tallarel.BusinessView.DomainModel.Activity
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    /// <summary>
    /// Application use summed within a time range.
    /// </summary>
    public class TimeRangeApplicationActicvity
    {
        public DateTime StartOfUnit { get; set; }

        public Application Application { get; set; }

        public int Duration { get; set; }
    }
}
