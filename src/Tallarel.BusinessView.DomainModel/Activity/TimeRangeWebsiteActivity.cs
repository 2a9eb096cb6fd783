/*
 * Records one website's activity in a unit of time: the unit's start, the website, the application
 * it ran in and an int duration.
 */
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;
using System;

namespace Tallarel.BusinessView.DomainModel.Activity
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    public class TimeRangeWebsiteActivity
    {
        public DateTime StartOfUnit { get; set; }

        public Website Website { get; set; }

        public Application Application { get; set; }

        public int Duration { get; set; }
    }
}
