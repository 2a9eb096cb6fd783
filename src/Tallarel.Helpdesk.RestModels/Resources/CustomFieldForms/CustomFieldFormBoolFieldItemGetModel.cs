/*
 * Describes a boolean field placed on a custom field form, fixing Type to Bool so the "type"
 * discriminator resolves to this class.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public sealed class CustomFieldFormBoolFieldItemGetModel : CustomFieldFormFieldItemBaseGetModel
    {
        public CustomFieldFormBoolFieldItemGetModel() : base(CustomFieldFormItemTypeEnum.Bool)
        {
        }

        [Required]
        public bool? DefaultValue { get; set; }
    }
}
