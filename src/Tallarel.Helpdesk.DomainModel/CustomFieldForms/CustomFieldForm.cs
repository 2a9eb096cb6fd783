/*
 * Represents a form made of ordered custom field items and linked to categories, with creator and
 * last-update stamps. Create is the public way to build one. It fills every scalar and defaults
 * LegacyCustomFields to an empty string. Unless told otherwise, it also draws a new Guid, shows
 * related assets and uses DoNotDisplayRelatedAssets. Delete soft-deletes by flag, and Update only
 * moves LastUpdate.
 */
using System;
using System.Collections.Generic;

using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.CustomFieldForms
{
    public class CustomFieldForm : IEntity<Guid>
    {
        public static CustomFieldForm Create(string name, bool descriptionHidden, User creator, DateTime now, Guid? id = null, bool showRelatedAssets = true, RelatedAssetsOnNewTicketFormMode mode = RelatedAssetsOnNewTicketFormMode.DoNotDisplayRelatedAssets)
        {
            return new CustomFieldForm
            {
                Id = id ?? Guid.NewGuid(),
                Name = name,
                DescriptionHidden = descriptionHidden,
                IsDeleted = false,
                Creator = creator,
                LastUpdate = now,
                LegacyCustomFields = "",
                ShowRelatedAssets = showRelatedAssets,
                RelatedAssetsOnNewTicketForm = mode
            };
        }
        
        protected CustomFieldForm()
        {
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public bool DescriptionHidden { get; set; }
        public bool ShowRelatedAssets { get; set; }

        public RelatedAssetsOnNewTicketFormMode RelatedAssetsOnNewTicketForm { get; set; }
        
        /// <summary>
        /// Last custom fields serialization format
        /// </summary>
        public string LegacyCustomFields { get; set; }
        
        public bool IsDeleted { get; set; }

        public virtual User Creator { get; set; }

        public DateTime LastUpdate { get; set; }
        
        public string RowVersion { get; private set; }

        public virtual ICollection<Category> Categories { get; set; } = new List<Category>();

        public virtual ICollection<CustomFieldFormItem> Items { get; set; } = new List<CustomFieldFormItem>();

        public void Delete(DateTime now, User lastUpdateUser)
        {
            IsDeleted = true;
            LastUpdate = now;
            // The category links are dropped along with the flag, so Categories reads as null on a
            // deleted form.
            Categories = null;
        }
        public void Update(DateTime now, User lastUpdateUser)
        {
            // Only the timestamp changes; field values are assigned directly through the public
            // setters.
            LastUpdate = now;
        }
    }
}
