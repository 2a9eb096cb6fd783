/*
 * Root of the write models for custom fields. Bodies are deserialized polymorphically from the
 * "type" property into one of eight subclasses, which add their per-type defaults and option
 * lists.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using NJsonSchema.Converters;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    /// <summary>
    /// The base is abstract, so a body whose "type" names no mapped member has no concrete class to
    /// bind to.
    /// </summary>
    [JsonInheritanceConverter(typeof(CustomFieldBaseUpdateModel), "type")]
    [JsonInheritance(nameof(CustomFieldType.Text), typeof(CustomTextFieldUpdateModel))]
    [JsonInheritance(nameof(CustomFieldType.Select), typeof(CustomSelectFieldUpdateModel))]
    [JsonInheritance(nameof(CustomFieldType.MultiSelect), typeof(CustomMultiSelectFieldUpdateModel))]
    [JsonInheritance(nameof(CustomFieldType.NumberInt), typeof(CustomNumberIntFieldUpdateModel))]
    [JsonInheritance(nameof(CustomFieldType.NumberDecimal), typeof(CustomNumberDecimalFieldUpdateModel))]
    [JsonInheritance(nameof(CustomFieldType.Bool), typeof(CustomBoolFieldUpdateModel))]
    [JsonInheritance(nameof(CustomFieldType.Date), typeof(CustomDateFieldUpdateModel))]
    [JsonInheritance(nameof(CustomFieldType.DateTime), typeof(CustomDateTimeFieldUpdateModel))]
    public abstract class CustomFieldBaseUpdateModel
    {
        protected CustomFieldBaseUpdateModel(CustomFieldType type)
        {
            Type = type;
        }

        /// <summary>
        /// Has no setter, so a client cannot override the value that the chosen subclass passes to
        /// the constructor.
        /// </summary>
        [Required]
        public CustomFieldType Type { get; }

        [Required]
        public CustomFieldVisibility Visibility { get; set; }

        [Required]
        public string Name { get; set; }

        public string Placeholder { get; set; }
    }
}
