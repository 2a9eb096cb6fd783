/*
 * Holds a helpdesk category: its name, description, default and soft-delete flags, sort order, and
 * optional label, custom field form, folder and approval template. It also holds ticket assignment
 * conditions and two restricted-visibility flags, one for tickets and one for articles, each
 * paired with a collection of user groups. The full constructor sets the given fields, generates
 * an Id when none is passed and starts Order at 0. The parameterless constructor leaves every
 * property at its default.
 */
using Tallarel.Core.Domain.Model.Domain;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel
{
    public class Category : IEntity<Guid>
    {
        public Category(string name, Guid? id = null, bool isDefault = false, Label label = null, CustomFieldForms.CustomFieldForm customFieldForm = null,
            CategoryFolder.CategoryFolder categoryFolder = null, bool restrictedVisibilityForTickets = false, bool restrictedVisibilityForArticles =false)
        {
            Name = name;
            // When id is null a new Guid is generated; otherwise the given value is kept
            // unchanged.
            Id = id ?? Guid.NewGuid();
            Default = isDefault;
            RestrictedVisibilityForTickets = restrictedVisibilityForTickets;
            RestrictedVisibilityForArticles = restrictedVisibilityForArticles;

            Label = label;
            CustomFieldForm = customFieldForm;
            CategoryFolder = categoryFolder;
            Order = 0;
        }

        /// <summary>
        /// Leaves Id as Guid.Empty and every collection null; only the other constructor assigns an
        /// Id.
        /// </summary>
        public Category() { }

        public Guid Id { get; protected set; }

        public virtual CategoryFolder.CategoryFolder CategoryFolder { get; set; }

        public virtual CustomFieldForms.CustomFieldForm CustomFieldForm { get; internal set; }

        public bool Default { get; internal set; }

        public bool Deleted { get; internal set; }

        public bool AvailableForAnonymousTicket { get; set; }

        public virtual Label Label { get; internal set; }

        public string Name { get; internal set; }

        public string Description { get; set; }

        public int Order { get; set; }


        public virtual ICollection<CategoryTicketAssignmentCondition> TicketAssignmentConditions { get; set; }

        /// <summary>
        /// The flag and the matching group collection are separate members; nothing in this class
        /// keeps them consistent.
        /// </summary>
        public bool RestrictedVisibilityForTickets { get; internal set; }

        public virtual ICollection<UserGroup> TicketCategoryVisibleForGroups { get; set; }

        public bool RestrictedVisibilityForArticles { get; internal set; }

        public virtual ICollection<UserGroup> ArticleCategoryVisibleForGroups { get; set; }

        /// <summary>
        /// The Id and the ApprovalTemplate navigation are set independently; this class does not
        /// keep them in step.
        /// </summary>
        public Guid? ApprovalTemplateId { get; set; }

        public virtual ApprovalTemplate ApprovalTemplate { get; set; }
    }
}
