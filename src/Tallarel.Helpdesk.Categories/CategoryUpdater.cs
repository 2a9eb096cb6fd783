/*
 * Describes a partial change to the Category whose Id it carries, for IUpdatingRepository. As
 * LabelRepository.Update shows for labels, each PropertyUpdater member pairs a NeedsUpdate flag
 * with a NewValue, so a repository can apply only the fields a caller supplied.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.Categories
{
    public class CategoryUpdater : IEntityUpdater<System.Guid, Category>
    {
        public PropertyUpdater<CategoryFolder> CategoryFolder { get; set; }

        public PropertyUpdater<DomainModel.CustomFieldForms.CustomFieldForm> CustomFieldForm { get; set; }

        public PropertyUpdater<ApprovalTemplate> ApprovalTemplate { get; set; }

        public System.Guid Id { get; set; }

        public PropertyUpdater<Label> Label { get; set; }

        public PropertyUpdater<string> Name { get; set; }

        public PropertyUpdater<string> Description { get; set; }

        /// <summary>
        /// Order is a plain int rather than a PropertyUpdater, so it has no flag saying whether it
        /// was supplied; an unset value reads as 0.
        /// </summary>
        public int Order { get; set; }

        public PropertyUpdater<bool> RestrictedVisibilityForTickets { get; set; }

        public PropertyUpdater<UserGroup[]> TicketCategoryVisibleForGroups { get; set; }

        public PropertyUpdater<bool> RestrictedVisibilityForArticles { get; set; }

        public PropertyUpdater<UserGroup[]> ArticleCategoryVisibleForGroups { get; set; }
    }
}
