/*
 * Update payload for a decimal custom field. DefaultValue may be null without failing validation,
 * while DecimalPrecision is marked Required.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomNumberDecimalFieldUpdateModel : CustomFieldBaseUpdateModel
    {
        public CustomNumberDecimalFieldUpdateModel() : base(CustomFieldType.NumberDecimal)
        {
        }

        public decimal? DefaultValue { get; set; }

        [Required]
        public int DecimalPrecision { get; set; }
    }
}
