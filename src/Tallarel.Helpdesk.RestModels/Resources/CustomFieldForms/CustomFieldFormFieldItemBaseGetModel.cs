/*
 * Holds the members shared by every form item that is tied to a custom field through
 * CustomFieldId, as opposed to information items. Subclasses pass their item type up through the
 * protected constructor to the item base.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public abstract class CustomFieldFormFieldItemBaseGetModel: CustomFieldFormItemBaseGetModel
    {
        protected CustomFieldFormFieldItemBaseGetModel(CustomFieldFormItemTypeEnum type) : base(type)
        {
        }

        [Required]
        public string Name { get; set; }

        [Required]
        public Guid CustomFieldId { get; set; }

        public string Placeholder { get; set; }

        [Required]
        public bool Required { get; set; }

        [Required]
        public CustomFieldVisibility Visibility { get; set; }
    }
}
