/*
 * Form item for a decimal number field. It fixes Type to NumberDecimal and carries a nullable
 * decimal default together with an int DecimalPrecision.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public sealed class CustomFieldFormNumberDecimalFieldItemGetModel : CustomFieldFormFieldItemBaseGetModel
    {
        public CustomFieldFormNumberDecimalFieldItemGetModel() : base(CustomFieldFormItemTypeEnum.NumberDecimal)
        {
        }

        [Required]
        public decimal? DefaultValue { get; set; }

        [Required]
        public int DecimalPrecision { get; set; }
    }
}
