/*
 * Records one website's use within a single unit, along with the application it ran in, as plain
 * settable properties with no checks between them. First and last usage times sit beside an
 * integer duration.
 */
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;
using System;

namespace Tallarel.BusinessView.DomainModel.Activity
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    /// <summary>
    /// Website use in one unit, with first and last usage.
    /// </summary>
    public class WebsiteActivity
    {
        public DateTime StartOfUnit { get; set; }

        public Website Website { get; set; }

        public Application Application { get; set; }

        public int Duration { get; set; }

        public DateTime FirstUsage { get; set; }

        public DateTime LastUsage { get; set; }
    }
}
