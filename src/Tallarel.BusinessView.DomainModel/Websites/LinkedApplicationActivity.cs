/*
 * Groups raw website activities under one Guid, together with the original file name, product name
 * and company of the application they are linked to.
 */
namespace Tallarel.BusinessView.DomainModel.Websites
{
    using System;
    using System.Collections.Generic;

    public class LinkedApplicationActivity
    {
        public Guid LinkedApplicationActivityId { get; set; }

        public string OriginalFileName { get; set; }

        public string ProductName { get; set; }

        public string Company { get; set; }

        public ICollection<RawWebsiteActivity> RawWebsiteActivities { get; set; }
    }
}
