/*
 * Turns one custom field form item into its REST model for reading. An item is either a custom
 * field placed on the form or a block of information text. Field items are dispatched on their
 * field type to a private builder overload that sets the default value and any type-specific data.
 * The shared properties and the item's required flag are then set on whatever model that builder
 * returned. Adding a field type needs a new enum case, a new overload and a new switch case.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFieldForms
{
    public class GetCustomFieldFromItemPresenter : IPresenter<CustomFieldFormItem, CustomFieldFormItemBaseGetModel>
    {
        public CustomFieldFormItemBaseGetModel Present(CustomFieldFormItem presentable)
        {
            // Only the CustomField item type takes the field path; every other item type is
            // presented as an information item built from its label and content.
            if (presentable.Type == CustomFieldFormItemType.CustomField)
            {
                // The required flag comes from the form item rather than from the field, and is
                // passed in so CreateModel can set it on the typed model.
                return CreateModel(presentable.CustomField, presentable.IsRequired);
            }

            return new CustomFieldFormInformationItemGetModel
            { 
                Name = presentable.InformationLabel,
                Content = presentable.InformationContent
            };
        }

        /// <summary>
        /// Builds the typed model first and then copies the properties common to all field types
        /// onto it, so each overload only sets what differs. Each cast relies on Type matching the
        /// object's runtime class; a field whose Type says Select but which is not a
        /// CustomSelectField makes the cast throw InvalidCastException.
        /// </summary>
        private CustomFieldFormFieldItemBaseGetModel CreateModel(CustomField presentable, bool isRequired)
        {
            CustomFieldFormFieldItemBaseGetModel model;

            switch (presentable.Type)
            {
                case CustomFieldType.Text:
                    model = CreateTargetModel((CustomTextField) presentable);
                    break;
                case CustomFieldType.Select:
                    model = CreateTargetModel((CustomSelectField) presentable);
                    break;
                case CustomFieldType.MultiSelect:
                    model = CreateTargetModel((CustomMultiSelectField) presentable);
                    break;
                case CustomFieldType.NumberInt:
                    model = CreateTargetModel((CustomNumberIntField) presentable);
                    break;
                case CustomFieldType.NumberDecimal:
                    model = CreateTargetModel((CustomNumberDecimalField) presentable);
                    break;
                case CustomFieldType.Bool:
                    model = CreateTargetModel((CustomBoolField) presentable);
                    break;
                case CustomFieldType.Date:
                    model = CreateTargetModel((CustomDateField) presentable);
                    break;
                case CustomFieldType.DateTime:
                    model = CreateTargetModel((CustomDateTimeField) presentable);
                    break;
                default:
                    // Any Type value without a case ends here instead of returning a half-built
                    // model.
                    throw new ArgumentOutOfRangeException(nameof(CustomFieldType), presentable.Type.ToString());
            }

            // These assignments run after the switch, so every branch gets them without repeating
            // them.
            model.Name = presentable.Name;
            model.CustomFieldId = presentable.Id;
            model.Visibility = presentable.Visibility;
            model.Placeholder = presentable.Placeholder;
            model.Required = isRequired;

            return model;
        }

        private CustomFieldFormFieldItemBaseGetModel CreateTargetModel(CustomTextField presentable)
        {
            return new CustomFieldFormTextFieldItemGetModel
            {
                DefaultValue = presentable.DefaultValue
            };
        }

        private CustomFieldFormFieldItemBaseGetModel CreateTargetModel(CustomSelectField presentable)
        {
            // Values is null, not an empty array, when SelectionItemsList is null; otherwise
            // ToArray gives the model its own array. The default is a single int from
            // DefaultIntValue.
            return new CustomFieldFormSelectFieldItemGetModel
            {
                Values = presentable.SelectionItemsList?.ToArray(),
                DefaultValue = presentable.DefaultIntValue
            };
        }

        private CustomFieldFormFieldItemBaseGetModel CreateTargetModel(CustomMultiSelectField presentable)
        {
            // Both arrays stay null when their source is null, so a client can receive a null
            // Values or DefaultValue instead of an empty array.
            return new CustomFieldFormMultiSelectFieldItemGetModel
            {
                Values = presentable.SelectionItemsList?.ToArray(),
                DefaultValue = presentable.DefaultIndexes?.ToArray()
            };
        }

        private CustomFieldFormFieldItemBaseGetModel CreateTargetModel(CustomNumberIntField presentable)
        {
            return new CustomFieldFormNumberIntFieldItemGetModel
            {
                DefaultValue = presentable.DefaultIntValue
            };
        }

        private CustomFieldFormFieldItemBaseGetModel CreateTargetModel(CustomNumberDecimalField presentable)
        {
            // Besides the default, decimal fields expose a precision obtained by calling
            // GetDecimalPrecision on the field.
            return new CustomFieldFormNumberDecimalFieldItemGetModel
            {
                DefaultValue = presentable.DefaultDecimalValue,
                DecimalPrecision = presentable.GetDecimalPrecision()
            };
        }

        private CustomFieldFormFieldItemBaseGetModel CreateTargetModel(CustomBoolField presentable)
        {
            return new CustomFieldFormBoolFieldItemGetModel
            {
                DefaultValue = presentable.DefaultBoolValue
            };
        }

        private CustomFieldFormFieldItemBaseGetModel CreateTargetModel(CustomDateField presentable)
        {
            return new CustomFieldFormDateFieldItemGetModel
            {
                DefaultValue = presentable.DefaultDateValue
            };
        }

        private CustomFieldFormFieldItemBaseGetModel CreateTargetModel(CustomDateTimeField presentable)
        {
            return new CustomFieldFormDateTimeFieldItemGetModel
            {
                DefaultValue = presentable.DefaultDateTimeValue
            };
        }
    }
}
