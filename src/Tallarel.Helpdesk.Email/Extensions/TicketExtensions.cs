/*
 * Turns a ticket's custom field answers into display rows for email templates. The form on the
 * ticket's category decides which items count and their order, and for each custom field item the
 * matching stored answer is found by custom field id and rendered either as text or as a
 * translation key. Missing ticket or form data yields null for the whole result, a field with no
 * stored answer yields an empty Value, and a stored answer holding nothing yields "-".
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Email.Templates.Tickets;

namespace Tallarel.Helpdesk.Email.Extensions
{
    public static class TicketExtensions
    {
        public static TicketCustomFieldTemplateData[] GetTicketCustomFieldValue(this Ticket ticket)
        {
            // Returns null rather than an empty array when the ticket, its category, the
            // category's form or the ticket's field list is null.
            if (ticket?.Category?.CustomFieldForm != null && ticket.TicketCustomFields != null)
            {
                var formCustomField = ticket.Category.CustomFieldForm;
                var ticketCustomFields = ticket.TicketCustomFields ?? new List<TicketCustomField>();

                // Only form items of type CustomField produce a row, one per item in the form's
                // order; other item types are skipped.
                return formCustomField.Items
                    .Where(x => x.Type == CustomFieldFormItemType.CustomField)
                    .Select(x =>
                    {
                        // The first stored answer with the same custom field id is used; a field
                        // without one keeps Value as "" and ValueToTranslate as null.
                        var data = ticketCustomFields.FirstOrDefault(v => v.CustomFieldId == x.CustomFieldId);

                        string value = "";
                        string valueToTranslate = null;
                        var customField = x.CustomField;

                        if (data != null)
                        {
                            // Field types not listed in this switch leave Value as "" even when an
                            // answer exists.
                            switch (customField.Type)
                            {
                                case CustomFieldType.Text:
                                case CustomFieldType.Select:
                                    value = string.IsNullOrEmpty(data.TextValue) ? "-" : data.TextValue;
                                    break;
                                case CustomFieldType.MultiSelect:
                                    // A null or empty list gives "-"; stored values A and B give
                                    // "A, B".
                                    value = (data.TextValues ?? new List<string>()).Any() ? string.Join(", ", data.TextValues) : "-";
                                    break;
                                case CustomFieldType.NumberInt:
                                    // A stored 42 becomes "42"; a null number becomes "-".
                                    value = data.NumberIntValue != null ? data.NumberIntValue.ToString() : "-";
                                    break;
                                case CustomFieldType.NumberDecimal:
                                    // Nullable ToString formats with the current culture, so 2.5
                                    // can render as "2,5" under a culture that uses a decimal
                                    // comma.
                                    value = data.NumberDecimalValue != null ? data.NumberDecimalValue.ToString() : "-";
                                    break;
                                case CustomFieldType.Bool:
                                    if (data.BoolValue != null)
                                    {
                                        // A set boolean fills ValueToTranslate with a resource key
                                        // and leaves Value as ""; a null boolean instead gives
                                        // Value "-".
                                        valueToTranslate = data.BoolValue.Value ? "General.Yes" : "General.No";
                                    }
                                    else
                                    {
                                        value = "-";
                                    }
                                    break;
                                case CustomFieldType.Date:
                                    // Date fields show only the local date; DateTime fields below
                                    // show the full local date and time in the current culture.
                                    value = data.DateTimeValue?.ToLocalDate().ToShortDateString() ?? "-";
                                    break;
                                case CustomFieldType.DateTime:
                                    value = data.DateTimeValue?.ToLocalDate().ToString(CultureInfo.CurrentCulture) ?? "-";
                                    break;
                            }
                        }

                        // Name and Visibility come from the field definition, not from the stored
                        // answer.
                        return new TicketCustomFieldTemplateData
                        {
                            Name = customField.Name,
                            Value = value,
                            ValueToTranslate = valueToTranslate,
                            Visibility = customField.Visibility
                        };
                    })
                    .ToArray();
            }

            return null;
        }
    }
}
