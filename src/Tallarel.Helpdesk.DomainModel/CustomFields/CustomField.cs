/*
 * Abstract base for all custom field kinds, holding the shared identity, display data, audit
 * stamps and soft-delete flag. Each subclass keeps its typed default in the DefaultValue string
 * and converts it through its own property. The select and multi-select kinds also keep their
 * options in SelectionItems. The full constructor stamps the creator as both creator and last
 * updater, with the same time. Update and Delete later move only the last-update pair, and Delete
 * also sets IsDeleted.
 */
using System;

using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.CustomFields
{
    public abstract class CustomField : IEntity<Guid>
    {
        protected CustomField(CustomFieldType type)
        {
        }

        protected CustomField(CustomFieldType type, string name, string placeholder, CustomFieldVisibility visibility, User creatorUser, DateTime now,
            Guid? id = null)
        {
            Type = type;
            // A supplied id is kept, which lets callers create a field with a known key; otherwise
            // a new Guid is drawn.
            Id = id ?? Guid.NewGuid();
            Name = name;
            Placeholder = placeholder;
            Visibility = visibility;
            CreatorUser = creatorUser;
            LastUpdateUser = creatorUser;
            CreationDate = now;
            LastUpdateDate = now;
        }

        public Guid Id { get; protected set; }

        public string Name { get; set; }

        public string Placeholder { get; set; }

        public CustomFieldVisibility Visibility { get; protected set; }

        public CustomFieldType Type { get; private set; }

        public int? DecimalPrecision { get; set; }

        public string DefaultValue { get; protected internal set; }

        public string SelectionItems { get; protected internal set; }

        public bool IsDeleted { get; private set; }

        public DateTime CreationDate { get; private set; }

        public virtual User CreatorUser { get; private set; }

        public DateTime LastUpdateDate { get; private set; }

        public virtual User LastUpdateUser { get; private set; }

        public string RowVersion { get; private set; }

        public string LegacyName { get; set; }


        public void Update(DateTime now, User lastUpdateUser)
        {
            LastUpdateDate = now;
            LastUpdateUser = lastUpdateUser;
        }

        public void Delete(DateTime now, User lastUpdateUser)
        {
            IsDeleted = true;
            LastUpdateDate = now;
            LastUpdateUser = lastUpdateUser;
        }
    }
}
