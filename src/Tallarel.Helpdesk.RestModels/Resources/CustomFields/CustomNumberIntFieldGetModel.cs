/*
 * Read model of a whole-number custom field, fixing Type to NumberInt and adding a nullable int
 * default.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomNumberIntFieldGetModel : CustomFieldBaseGetModel
    {
        public CustomNumberIntFieldGetModel() : base(CustomFieldType.NumberInt)
        {
        }

        [Required]
        public int? DefaultValue { get; set; }
    }
}
