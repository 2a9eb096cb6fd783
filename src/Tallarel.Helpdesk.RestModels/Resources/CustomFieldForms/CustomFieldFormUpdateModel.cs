/*
 * Input shape for updating a custom field form: its name, display switches, the category ids it
 * applies to and a list of items. Items are polymorphic: the base carries a "type" discriminator
 * that maps nine names to sealed subclasses, and each subclass fixes its
 * CustomFieldFormItemTypeEnum through the constructor chain. Information items carry free text and
 * an optional name. The eight field item kinds share CustomFieldFormFieldItemBaseUpdateModel,
 * which adds the referenced custom field id and a Required flag, and they add no members of their
 * own.
 */
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Newtonsoft.Json;
using NJsonSchema.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    /// <summary>
    /// CategoriesIds and CustomFields must be present, though empty lists pass validation.
    /// </summary>
    public class CustomFieldFormUpdateModel
    {
        [Required]
        public List<Guid> CategoriesIds { get; set; }

        [Required]
        public List<CustomFieldFormItemBaseUpdateModel> CustomFields { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public bool ShowDescription { get; set; }

        [Required]
        public bool ShowRelatedAssets { get; set; }

        [Required]
        public RelatedAssetsOnNewTicketFormMode RelatedAssetsOnNewTicketForm { get; set; }
    }

    /// <summary>
    /// These discriminator names are the strings clients send in "type". Renaming one, or changing
    /// which class it maps to, stops payloads that use the old name from deserializing.
    /// </summary>
    [JsonInheritanceConverter(typeof(CustomFieldFormItemBaseUpdateModel), "type")]
    [JsonInheritance("Text", typeof(CustomFieldFormTextFieldItemUpdateModel))]
    [JsonInheritance("Select", typeof(CustomFieldFormSelectFieldItemUpdateModel))]
    [JsonInheritance("MultiSelect", typeof(CustomFieldFormMultiSelectFieldItemUpdateModel))]
    [JsonInheritance("NumberInt", typeof(CustomFieldFormNumberIntFieldItemUpdateModel))]
    [JsonInheritance("NumberDecimal", typeof(CustomFieldFormNumberDecimalFieldItemUpdateModel))]
    [JsonInheritance("Bool", typeof(CustomFieldFormBoolFieldItemUpdateModel))]
    [JsonInheritance("Date", typeof(CustomFieldFormDateFieldItemUpdateModel))]
    [JsonInheritance("DateTime", typeof(CustomFieldFormDateTimeFieldItemUpdateModel))]
    [JsonInheritance("Information", typeof(CustomFieldFormInformationItemUpdateModel))]
    public abstract class CustomFieldFormItemBaseUpdateModel
    {
        protected CustomFieldFormItemBaseUpdateModel(CustomFieldFormItemTypeEnum type)
        {
            Type = type;
        }

        /// <summary>
        /// Get-only: a deserialized item's Type comes from the constructor of the subclass chosen
        /// by the discriminator, not from the JSON value.
        /// </summary>
        [Required]
        public CustomFieldFormItemTypeEnum Type { get; }
    }

    public sealed class CustomFieldFormInformationItemUpdateModel : CustomFieldFormItemBaseUpdateModel
    {
        public CustomFieldFormInformationItemUpdateModel() : base(CustomFieldFormItemTypeEnum.Information)
        {
        }

        /// <summary>
        /// Name has no [Required] mark, so an information item may omit it. Content is a required
        /// string, so empty or whitespace text fails validation as well as null.
        /// </summary>
        public string Name { get; set; }

        [Required]
        public string Content { get; set; }
    }

    /// <summary>
    /// Abstract middle layer that forwards the type to the base unchanged, so only the sealed
    /// leaves choose a kind.
    /// </summary>
    public abstract class CustomFieldFormFieldItemBaseUpdateModel : CustomFieldFormItemBaseUpdateModel
    {
        protected CustomFieldFormFieldItemBaseUpdateModel(CustomFieldFormItemTypeEnum type) : base(type)
        {
        }

        [Required]
        public Guid CustomFieldId { get; set; }

        /// <summary>
        /// The form's own required-field flag sent by the client, separate from the validation
        /// attribute placed on it.
        /// </summary>
        [Required]
        public bool Required { get; set; }
    }

    /// <summary>
    /// Text field item; like the other leaves below, it adds nothing to the base and differs only
    /// in the Type it passes up.
    /// </summary>
    public sealed class CustomFieldFormTextFieldItemUpdateModel : CustomFieldFormFieldItemBaseUpdateModel
    {
        public CustomFieldFormTextFieldItemUpdateModel() : base(CustomFieldFormItemTypeEnum.Text)
        {
        }
    }

    public sealed class CustomFieldFormSelectFieldItemUpdateModel : CustomFieldFormFieldItemBaseUpdateModel
    {
        public CustomFieldFormSelectFieldItemUpdateModel() : base(CustomFieldFormItemTypeEnum.Select)
        {
        }
    }

    public sealed class CustomFieldFormMultiSelectFieldItemUpdateModel : CustomFieldFormFieldItemBaseUpdateModel
    {
        public CustomFieldFormMultiSelectFieldItemUpdateModel() : base(CustomFieldFormItemTypeEnum.MultiSelect)
        {
        }
    }

    public sealed class CustomFieldFormNumberIntFieldItemUpdateModel : CustomFieldFormFieldItemBaseUpdateModel
    {
        public CustomFieldFormNumberIntFieldItemUpdateModel() : base(CustomFieldFormItemTypeEnum.NumberInt)
        {
        }
    }

    public sealed class CustomFieldFormNumberDecimalFieldItemUpdateModel : CustomFieldFormFieldItemBaseUpdateModel
    {
        public CustomFieldFormNumberDecimalFieldItemUpdateModel() : base(CustomFieldFormItemTypeEnum.NumberDecimal)
        {
        }
    }

    public sealed class CustomFieldFormBoolFieldItemUpdateModel : CustomFieldFormFieldItemBaseUpdateModel
    {
        public CustomFieldFormBoolFieldItemUpdateModel() : base(CustomFieldFormItemTypeEnum.Bool)
        {
        }
    }

    public sealed class CustomFieldFormDateFieldItemUpdateModel : CustomFieldFormFieldItemBaseUpdateModel
    {
        public CustomFieldFormDateFieldItemUpdateModel() : base(CustomFieldFormItemTypeEnum.Date)
        {
        }
    }

    public sealed class CustomFieldFormDateTimeFieldItemUpdateModel : CustomFieldFormFieldItemBaseUpdateModel
    {
        public CustomFieldFormDateTimeFieldItemUpdateModel() : base(CustomFieldFormItemTypeEnum.DateTime)
        {
        }
    }
}
