/*
 * Converts the custom-field values sent with a ticket into TicketCustomField entries tied to that
 * ticket. With a form, its custom-field items drive the result. Required items lacking a value
 * cause rejection, every form field yields an entry (empty when no value was sent), and values
 * sent for fields outside the form are dropped. Without a form, each sent value yields an entry
 * whose field is loaded from the repository. HasValue decides what counts as a value and FillValue
 * copies it into the property that matches the model's type. Both converters are lazy iterators,
 * so validation and lookups run only when the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.nVision.Web.Exceptions;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.RestModelConverters.Tickets.Extensions
{
    public static class TicketCustomFieldsModelExtensions
    {
        /// <summary>
        /// Because this is an iterator, the required-field exception is raised on first
        /// enumeration, not when the method is called.
        /// </summary>
        public static IEnumerable<TicketCustomField> ToTicketValues(this TicketCustomFieldsModel? model,
            Ticket ticket, DomainModel.CustomFieldForms.CustomFieldForm? customFieldForm)
        {
            // A null form or null model is treated as an empty list.
            var formItems = customFieldForm?.Items ?? Array.Empty<CustomFieldFormItem>();
            var modelItems = model?.Fields ?? [];

            if (formItems.Count == 0 && modelItems.Count == 0)
            {
                yield break;
            }

            // A required field counts as missing unless some sent item with the same field id has
            // a value under validation rules. Under these rules a required checkbox sent as false
            // is missing.
            var requiredFieldsWithoutValues = formItems
                .Where(x => x.Type == CustomFieldFormItemType.CustomField)
                .Where(x => x.IsRequired && !modelItems.Any(i => i.CustomFieldId == x.CustomFieldId && i.HasValue(true)))
                .ToArray();

            if (requiredFieldsWithoutValues.Any())
            {
                // Every missing field is reported at once, with names joined by commas, for
                // example "Fields require values: Priority, Region".
                throw new ArgumentException<TicketCustomField>("Fields require values: " +
                    string.Join(", ", requiredFieldsWithoutValues.Select(x => x.CustomField.Name)));
            }

            // Form items of other types are skipped and yield nothing.
            foreach (var formItem in formItems.Where(x => x.Type == CustomFieldFormItemType.CustomField))
            {
                // If the same field id is sent twice, only the first item is used.
                var modelItem = modelItems.FirstOrDefault(i => i.CustomFieldId == formItem.CustomFieldId);
                // Outside validation, a checkbox sent as false does count as a value, so false is
                // stored, while null yields an empty entry.
                if (modelItem == null || !modelItem.HasValue(false))
                {
                    yield return new TicketCustomField(ticket, formItem.CustomField!);
                    continue;
                }

                yield return modelItem.FillValue(new TicketCustomField(ticket, formItem.CustomField!));
            }
        }

        /// <summary>
        /// No required-field check happens here. One entry is produced per sent item, in input
        /// order, and duplicates yield duplicate entries.
        /// </summary>
        public static IEnumerable<TicketCustomField> ToTicketValues(this TicketCustomFieldModel[] modelItems,
            Ticket ticket, ICustomFieldRepository repository)
        {
            if (modelItems == null || modelItems.Length == 0)
            {
                yield break;
            }

            foreach (var modelItem in modelItems)
            {
                yield return modelItem.FillValue(new TicketCustomField(ticket,
                    repository.Get(modelItem.CustomFieldId)));
            }
        }

        /// <summary>
        /// The validation flag only changes the checkbox case: true demands a true value, false
        /// accepts any non-null value. A multi-select has a value when at least one entry is a
        /// non-empty string.
        /// </summary>
        private static bool HasValue(this TicketCustomFieldModel ticketCustomFieldModel, bool validation)
        {
            return ticketCustomFieldModel switch
            {
                TicketCustomTextFieldModel fieldModel => !string.IsNullOrEmpty(fieldModel.Value),
                TicketCustomSelectFieldModel fieldModel => !string.IsNullOrEmpty(fieldModel.Value),
                TicketCustomMultiSelectFieldModel fieldModel => fieldModel.Value?.Any(x => !string.IsNullOrEmpty(x)) ?? false,
                TicketCustomNumberIntFieldModel fieldModel => fieldModel.Value.HasValue,
                TicketCustomNumberDecimalFieldModel fieldModel => fieldModel.Value.HasValue,
                TicketCustomBoolFieldModel fieldModel => validation ? fieldModel.Value ?? false : fieldModel.Value.HasValue,
                TicketCustomDateFieldModel fieldModel => fieldModel.Value.HasValue,
                TicketCustomDateTimeFieldModel fieldModel => fieldModel.Value.HasValue,
                _ => throw new ArgumentOutOfRangeException("Type", "Unsupported custom field type")
            };
        }

        /// <summary>
        /// Sets exactly one value property, chosen by the model's runtime type, and returns the
        /// same instance it was given. Text and single-select models both write TextValue.
        /// </summary>
        private static TicketCustomField FillValue(this TicketCustomFieldModel ticketCustomFieldModel,
            TicketCustomField ticketCustomField)
        {
            switch(ticketCustomFieldModel)
            {
                case TicketCustomTextFieldModel textFieldModel:
                    ticketCustomField.TextValue = textFieldModel.Value;
                    break;
                case TicketCustomSelectFieldModel selectFieldModel:
                    ticketCustomField.TextValue = selectFieldModel.Value;
                    break;
                case TicketCustomMultiSelectFieldModel multiSelectFieldModel:
                    ticketCustomField.TextValues = multiSelectFieldModel.Value;
                    break;
                case TicketCustomNumberIntFieldModel numberIntFieldModel:
                    ticketCustomField.NumberIntValue = numberIntFieldModel.Value;
                    break;
                case TicketCustomNumberDecimalFieldModel numberDecimalFieldModel:
                    ticketCustomField.NumberDecimalValue = numberDecimalFieldModel.Value;
                    break;
                case TicketCustomBoolFieldModel boolFieldModel:
                    ticketCustomField.BoolValue = boolFieldModel.Value;
                    break;
                case TicketCustomDateFieldModel dateFieldModel:
                    // A date-only value goes through its string form before the UTC conversion,
                    // while a date-time value below uses a direct conversion helper. A null value
                    // stores null in both cases.
                    ticketCustomField.DateTimeValue = dateFieldModel.Value?.ToString().ToUtcDateTime();
                    break;
                case TicketCustomDateTimeFieldModel dateTimeFieldModel:
                    ticketCustomField.DateTimeValue = dateTimeFieldModel.Value?.ToLocalDateInUtc();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Type", "Unsupported custom field type");
            }

            return ticketCustomField;
        }
    }
}
