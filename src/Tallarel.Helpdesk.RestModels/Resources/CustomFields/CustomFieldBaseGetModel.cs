/*
 * Root of the read models for custom fields. The "type" discriminator picks one of eight
 * subclasses, and each fixes Type through the protected constructor. The base carries identity,
 * visibility, name and placeholder, the creating and last-updating users with their dates, and
 * summaries of the forms that use the field.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using NJsonSchema.Converters;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFields
{
    /// <summary>
    /// Unlike the form item mapping, this one has no Information entry. The discriminator strings
    /// come from nameof, so renaming a CustomFieldType member changes the JSON value clients see.
    /// </summary>
    [JsonInheritanceConverter(typeof(CustomFieldBaseGetModel), "type")]
    [JsonInheritance(nameof(CustomFieldType.Text), typeof(CustomTextFieldGetModel))]
    [JsonInheritance(nameof(CustomFieldType.Select), typeof(CustomSelectFieldGetModel))]
    [JsonInheritance(nameof(CustomFieldType.MultiSelect), typeof(CustomMultiSelectFieldGetModel))]
    [JsonInheritance(nameof(CustomFieldType.NumberInt), typeof(CustomNumberIntFieldGetModel))]
    [JsonInheritance(nameof(CustomFieldType.NumberDecimal), typeof(CustomNumberDecimalFieldGetModel))]
    [JsonInheritance(nameof(CustomFieldType.Bool), typeof(CustomBoolFieldGetModel))]
    [JsonInheritance(nameof(CustomFieldType.Date), typeof(CustomDateFieldGetModel))]
    [JsonInheritance(nameof(CustomFieldType.DateTime), typeof(CustomDateTimeFieldGetModel))]
    public abstract class CustomFieldBaseGetModel
    {
        protected CustomFieldBaseGetModel(CustomFieldType type)
        {
            Type = type;
        }

        [Required]
        public Guid Id { get; set; }

        /// <summary>
        /// Get-only, so a deserialized object takes its Type from the constructor of the subclass
        /// the discriminator selected.
        /// </summary>
        [Required]
        public CustomFieldType Type { get; }

        [Required]
        public CustomFieldVisibility Visibility { get; set; }

        [Required]
        public string Name { get; set; }

        public string Placeholder { get; set; }

        [Required]
        public User CreatorUser { get; set; }

        [Required]
        public DateTime CreationDate { get; set; }

        [Required]
        public User LastUpdateUser { get; set; }

        [Required]
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// Summaries of the forms that reference this field. An empty array satisfies Required;
        /// only null fails it.
        /// </summary>
        [Required]
        public CustomFieldFormSimpleGetModel[] CustomFieldForms { get; set; }
    }
}
