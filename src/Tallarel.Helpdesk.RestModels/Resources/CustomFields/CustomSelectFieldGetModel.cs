/*
 * Read model of a single-choice custom field. It fixes Type to Select and carries the option
 * strings with a nullable int default.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    public sealed class CustomSelectFieldGetModel : CustomFieldBaseGetModel
    {
        public CustomSelectFieldGetModel() : base(CustomFieldType.Select)
        {
        }

        [Required]
        public string[] Values { get; set; }

        [Required]
        public int? DefaultValue { get; set; }
    }
}
