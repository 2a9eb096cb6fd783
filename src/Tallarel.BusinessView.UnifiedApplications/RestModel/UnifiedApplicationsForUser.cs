/*
 * Response shape for one application in a user's list. Unlike the group shape, it has a single
 * IsException flag and no Required attributes.
 */
using System;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.RestModels.Resources.Categories;

namespace Tallarel.BusinessView.UnifiedApplications.RestModel
{
    public class UnifiedApplicationsForUser
    {
        public Int32? ActivityTime { get; set; }

        public UnifiedApplicationType ApplicationType { get; set; }

        public Category Category { get; set; }

        public Boolean HasIcon { get; set; }

        public Int32 Id { get; set; }

        public Boolean IsException { get; set; }

        public String Name { get; set; }

        public ProductivityLevel ProductivityType { get; set; }
    }
}
