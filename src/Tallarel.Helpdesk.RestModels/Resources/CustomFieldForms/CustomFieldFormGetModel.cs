/*
 * Full read model of a custom field form. It extends the form summary with linked category ids,
 * display switches and arrays of form items, and each item is serialized polymorphically through
 * its "type" discriminator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public class CustomFieldFormGetModel: CustomFieldFormSimpleGetModel
    {
        /// <summary>
        /// Required only fails on null here, so an empty list of category ids still passes
        /// validation.
        /// </summary>
        [Required]
        public List<Guid> CategoriesIds { get; set; }

        [Required]
        public CustomFieldFormItemBaseGetModel[] CustomFields { get; set; }
        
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
