/*
 * Form item for a whole-number field, fixing Type to NumberInt and carrying a nullable int
 * default.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public sealed class CustomFieldFormNumberIntFieldItemGetModel : CustomFieldFormFieldItemBaseGetModel
    {
        public CustomFieldFormNumberIntFieldItemGetModel() : base(CustomFieldFormItemTypeEnum.NumberInt)
        {
        }

        [Required]
        public int? DefaultValue { get; set; }
    }
}
