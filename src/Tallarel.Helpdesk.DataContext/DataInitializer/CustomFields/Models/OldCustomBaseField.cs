/*
 * Root of the legacy field models. The JSON converter attributes pick the concrete subclass from
 * the "type" property, and each subclass fixes Type through the protected constructor.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Store;
using NJsonSchema.Converters;

namespace Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Models
{
    [JsonInheritanceConverter(typeof(OldCustomBaseField), "type")]
    [JsonInheritance("text", typeof(OldCustomTextField))]
    [JsonInheritance("date", typeof(OldCustomDateField))]
    [JsonInheritance("select", typeof(OldCustomSelectField))]
    [JsonInheritance("information", typeof(OldCustomInformationField))]
    internal abstract class OldCustomBaseField : ICustomField
    {
        protected OldCustomBaseField(OldCustomFieldType type)
        {
            Type = type;
        }

        [Required]
        public OldCustomFieldType Type { get; }

        [Required]
        public string Name { get; set; }

        [Required]
        public int Order { get; set; }

        /// <summary>
        /// Exposes Name through ICustomField and is excluded from JSON serialization.
        /// </summary>
        [JsonIgnore]
        public string OriginalName => Name;
    }
}
