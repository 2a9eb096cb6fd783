/*
 * Read model of a decimal custom field. It fixes Type to NumberDecimal and adds a nullable decimal
 * default with an int DecimalPrecision.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomNumberDecimalFieldGetModel : CustomFieldBaseGetModel
    {
        public CustomNumberDecimalFieldGetModel() : base(CustomFieldType.NumberDecimal)
        {
        }

        [Required]
        public decimal? DefaultValue { get; set; }

        [Required]
        public int DecimalPrecision { get; set; }
    }
}
