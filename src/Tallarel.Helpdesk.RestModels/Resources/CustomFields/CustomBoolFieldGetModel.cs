/*
 * Read model of a boolean custom field, fixing Type to Bool and adding a nullable boolean default.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomBoolFieldGetModel : CustomFieldBaseGetModel
    {
        public CustomBoolFieldGetModel() : base(CustomFieldType.Bool)
        {
        }

        [Required]
        public bool? DefaultValue { get; set; }
    }
}
