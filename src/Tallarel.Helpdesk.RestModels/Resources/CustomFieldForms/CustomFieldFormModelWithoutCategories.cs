/*
 * Form model with the same Id, Name, display switches and polymorphic Fields as the full form
 * model. It does not derive from it, so it has no categories, author or last update time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public class CustomFieldFormModelWithoutCategories
    {
        [Required]
        public Guid Id { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public bool ShowDescription { get; set; }

        [Required]
        public bool ShowRelatedAssets { get; set; }

        [Required]
        public RelatedAssetsOnNewTicketFormMode RelatedAssetsOnNewTicketForm { get; set; }

        [Required]
        public CustomFieldFormItemBaseGetModel[] Fields { get; set; }
    }
}
