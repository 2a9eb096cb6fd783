/*
 * Request shape for one application's time of use in a group; unlike the domain criteria, it also
 * carries an ApplicationType.
 */
using System;
using Tallarel.BusinessView.RestModels.Resources.Applications;

namespace Tallarel.BusinessView.UnifiedApplications.RestModel
{
    public class UnifiedApplicationsTimeOfUse
    {
        public ApplicationType ApplicationType { get; set; }

        public DateTime? From { get; set; }

        public int GroupId { get; set; }

        public int Id { get; set; }

        public DateTime? To { get; set; }
    }
}
