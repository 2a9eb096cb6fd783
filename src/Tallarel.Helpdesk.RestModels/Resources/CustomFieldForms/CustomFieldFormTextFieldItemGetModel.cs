/*
 * Form item for a free-text field, fixing Type to Text and carrying a string default value.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public sealed class CustomFieldFormTextFieldItemGetModel : CustomFieldFormFieldItemBaseGetModel
    {
        public CustomFieldFormTextFieldItemGetModel() : base(CustomFieldFormItemTypeEnum.Text)
        {
        }

        [Required]
        public string DefaultValue { get; set; }
    }
}
