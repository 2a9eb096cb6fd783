/*
 * Builds the item that places one legacy field on a custom field form at a given order.
 * Information fields become text items from their name and content. Editable fields become items
 * linked to the new custom field, carrying its required flag.
 */
using System.Linq;
using Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields.Models;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.DataContext.DataInitializer.CustomFields
{
    using CustomFieldForm = Tallarel.Helpdesk.DomainModel.CustomFieldForms.CustomFieldForm;

    internal static class CustomFieldFormItemFactory
    {
        internal static CustomFieldFormItem Create(
            CustomFieldForm customFieldForm,
            OldCustomBaseField oldCustomField,
            CustomField newCustomField,
            int order
        )
        {
            // Information fields are handled before the null check because the field factory
            // produces no custom field for them.
            if (oldCustomField.Type == OldCustomFieldType.information)
            {
                if (oldCustomField is OldCustomInformationField informationField)
                    return new CustomFieldFormItem(customFieldForm, order, informationField.Name?.Trim(), informationField.Content?.Trim());
            }

            if (newCustomField == null)
                return null;

            // Returns null when the form already has an item for this custom field, so each field
            // appears at most once per form.
            if (oldCustomField is OldCustomBaseEditField editField && customFieldForm.Items.All(x => x.CustomFieldId != newCustomField.Id))
                return new CustomFieldFormItem(customFieldForm, order, newCustomField, editField.Required);

            return null;
        }
    }
}
