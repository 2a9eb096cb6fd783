/*
 * Carries one filter's id, its group's id and a property updater for whether the filter is shown.
 */
namespace Tallarel.Helpdesk.CustomFiltering.Filters
{
    using System;

    public class UserFilterUpdater
    {
        public Guid FilterGroupId { get; set; }

        public Guid Id { get; set; }

        public Vision.Web.PropertyUpdater.PropertyUpdater<bool> Show { get; set; }
    }
}
