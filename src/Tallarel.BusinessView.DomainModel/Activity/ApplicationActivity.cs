/*
 * Holds one application's use within a single unit as plain settable properties: the unit's start,
 * the application, an integer duration, and first and last usage times. Nothing here checks or
 * links these values, so whoever fills them keeps them consistent.
 */
using System;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.DomainModel.Applications;

namespace Tallarel.BusinessView.DomainModel.Activity
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    /// <summary>
    /// Application use in one unit, with first and last usage times.
    /// </summary>
    public class ApplicationActivity
    {
        public DateTime StartOfUnit { get; set; }

        public Application Application { get; set; }

        public int Duration { get; set; }

        public DateTime FirstUsage { get; set; }

        public DateTime LastUsage { get; set; }
    }
}
