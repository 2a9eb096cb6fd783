/*
 * Root of the polymorphic form item hierarchy. NJsonSchema's converter writes and reads a "type"
 * property whose value is an enum member name, and maps each name to one concrete item class.
 */
using System.ComponentModel.DataAnnotations;
using NJsonSchema.Converters;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    /// <summary>
    /// Each JsonInheritance pairs a nameof string with a subtype. For example, JSON with "type":
    /// "Select" deserializes to CustomFieldFormSelectFieldItemGetModel, so a new item kind needs an
    /// enum member, a subclass and a line here.
    /// </summary>
    [JsonInheritanceConverter(typeof(CustomFieldFormItemBaseGetModel), "type")]
    [JsonInheritance(nameof(CustomFieldFormItemTypeEnum.Text), typeof(CustomFieldFormTextFieldItemGetModel))]
    [JsonInheritance(nameof(CustomFieldFormItemTypeEnum.Select), typeof(CustomFieldFormSelectFieldItemGetModel))]
    [JsonInheritance(nameof(CustomFieldFormItemTypeEnum.MultiSelect), typeof(CustomFieldFormMultiSelectFieldItemGetModel))]
    [JsonInheritance(nameof(CustomFieldFormItemTypeEnum.NumberInt), typeof(CustomFieldFormNumberIntFieldItemGetModel))]
    [JsonInheritance(nameof(CustomFieldFormItemTypeEnum.NumberDecimal), typeof(CustomFieldFormNumberDecimalFieldItemGetModel))]
    [JsonInheritance(nameof(CustomFieldFormItemTypeEnum.Bool), typeof(CustomFieldFormBoolFieldItemGetModel))]
    [JsonInheritance(nameof(CustomFieldFormItemTypeEnum.Date), typeof(CustomFieldFormDateFieldItemGetModel))]
    [JsonInheritance(nameof(CustomFieldFormItemTypeEnum.DateTime), typeof(CustomFieldFormDateTimeFieldItemGetModel))]
    [JsonInheritance(nameof(CustomFieldFormItemTypeEnum.Information), typeof(CustomFieldFormInformationItemGetModel))]
    public abstract class CustomFieldFormItemBaseGetModel
    {
        protected CustomFieldFormItemBaseGetModel(CustomFieldFormItemTypeEnum type)
        {
            Type = type;
        }

        /// <summary>
        /// Has no setter, so after deserialization the value comes from the constructor of the
        /// subclass that the discriminator picked, not from the JSON text.
        /// </summary>
        [Required]
        public CustomFieldFormItemTypeEnum Type { get; }
    }
}
