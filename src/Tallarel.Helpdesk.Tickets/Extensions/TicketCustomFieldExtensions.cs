/*
 * Turns a ticket custom field value into a string, choosing the value column and the format from
 * the field definition's type. A missing value or an unlisted type yields null.
 */
using System;
using System.Globalization;
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Tickets.Extensions {
    public static class TicketCustomFieldExtensions {
        public static string ToStringValue(this TicketCustomField ticketCustomField) {
            switch (ticketCustomField.CustomField.Type) {
                case CustomFieldType.Text:
                case CustomFieldType.Select:
                case CustomFieldType.MultiSelect: {
                    // Text, select and multi-select values are all stored in TextValue and are
                    // returned unchanged.
                    return ticketCustomField.TextValue;
                }

                case CustomFieldType.NumberInt: {
                    if (ticketCustomField.NumberIntValue == null) return null;
                    return ticketCustomField.NumberIntValue.Value.ToString();
                }

                case CustomFieldType.NumberDecimal: {
                    if (ticketCustomField.NumberDecimalValue == null) return null;
                    // The invariant culture keeps the decimal point fixed, so 2.5 is written as
                    // "2.5" whatever the current culture is.
                    return ticketCustomField.NumberDecimalValue.Value.ToString(CultureInfo.InvariantCulture);
                }

                case CustomFieldType.Bool: {
                    if (ticketCustomField.BoolValue == null) return null;
                    // Gives "True" or "False".
                    return ticketCustomField.BoolValue.Value.ToString();
                }

                case CustomFieldType.Date: {
                    if (ticketCustomField.DateTimeValue == null) return null;
                    // Date and DateTime both read DateTimeValue and format it the same way; the
                    // time part is not dropped for Date.
                    return ticketCustomField.DateTimeValue.Value.ToIsoStringAsUtc();
                }

                case CustomFieldType.DateTime: {
                    if (ticketCustomField.DateTimeValue == null) return null;
                    return ticketCustomField.DateTimeValue.Value.ToIsoStringAsUtc();
                }

                default:
                    return null;
            }
        }
    }
}
