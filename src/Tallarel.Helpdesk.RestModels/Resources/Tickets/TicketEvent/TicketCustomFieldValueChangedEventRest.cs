/*
 * Builds the REST form of a custom-field change event by turning the stored old and new string
 * values into typed field models chosen by the field's type. ToRest takes the name and deleted
 * flag from the custom field and calls CreateRestModel once for each value. It then hands the
 * prefilled object to ToBaseRest for the shared event fields. A value that fails to parse does not
 * throw; it gives a model whose Value is null. A field type without a case throws instead.
 */
using System;
using System.Globalization;
using System.ComponentModel.DataAnnotations;
using Tallarel.Core.App;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.Extensions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public static class TicketCustomFieldValueChangedEventExtensions
    {
        public static TicketCustomFieldValueChangedEventRest ToRest(this TicketCustomFieldValueChangedEvent e)
        {
            return e.ToBaseRest(new TicketCustomFieldValueChangedEventRest
            {
                CustomFieldName = e.CustomField.Name,
                CustomFieldDeleted = e.CustomField.IsDeleted,
                New = CreateRestModel(e.CustomField, e.NewTicketCustomFieldValue),
                Old = CreateRestModel(e.CustomField, e.OldTicketCustomFieldValue)
            });
        }

        /// <summary>
        /// The same customField is passed for both the old and the new value, so both models get
        /// that field's Type and Id.
        /// </summary>
        private static TicketCustomFieldModel CreateRestModel(CustomField customField, string val)
        {
            switch (customField.Type)
            {
                case CustomFieldType.Text:
                    return new TicketCustomTextFieldModel
                    {
                        CustomFieldId = customField.Id,
                        Value = val
                    };
                case CustomFieldType.Select:
                    return new TicketCustomSelectFieldModel
                    {
                        CustomFieldId = customField.Id,
                        Value = val
                    };
                // The single stored string is turned into a list by ToListOfString.
                case CustomFieldType.MultiSelect:
                    return new TicketCustomMultiSelectFieldModel
                    {
                        CustomFieldId = customField.Id,
                        Value = val.ToListOfString()
                    };
                // Uses the current culture. Input such as "12.5" or an empty string fails TryParse
                // and gives a null Value, not an exception.
                case CustomFieldType.NumberInt:
                    return new TicketCustomNumberIntFieldModel
                    {
                        CustomFieldId = customField.Id,
                        Value = int.TryParse(val, out var intValue) ? intValue : default(int?)
                    };
                // Parses with the invariant culture and NumberStyles.Any, so "1,234.5" becomes
                // 1234.5 whatever the server culture is.
                case CustomFieldType.NumberDecimal:
                    return new TicketCustomNumberDecimalFieldModel
                    {
                        CustomFieldId = customField.Id,
                        Value = decimal.TryParse(val, NumberStyles.Any, CultureInfo.InvariantCulture, out var decimalValue) ? decimalValue : default(decimal?)
                    };
                // bool.TryParse accepts only "true" or "false", in any letter case; anything else,
                // such as "1", gives null.
                case CustomFieldType.Bool:
                    return new TicketCustomBoolFieldModel
                    {
                        CustomFieldId = customField.Id,
                        Value = bool.TryParse(val, out var boolValue) ? boolValue : default(bool?)
                    };
                case CustomFieldType.Date:
                    // The string is first parsed as a DateTime with the invariant culture, then
                    // converted by the DateOnly cast; a failed parse leaves Value null.
                    DateTime? dt = DateTime.TryParse(val, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dtVal) ? dtVal : default(DateTime?);
                    return new TicketCustomDateFieldModel
                    {
                        CustomFieldId = customField.Id,
                        Value = dt.HasValue ? (DateOnly)dt.Value : default(DateOnly?)
                    };
                case CustomFieldType.DateTime:
                    return new TicketCustomDateTimeFieldModel
                    {
                        CustomFieldId = customField.Id,
                        Value = DateTime.TryParse(val, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dtValue) ? dtValue : default(DateTime?)
                    };
                // A CustomFieldType with no case here makes ToRest throw for every change event on
                // such a field, so each new type needs a case.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// ToRest sets New and Old for every handled field type, so clients get a typed model with the
    /// field's Id even when a value did not parse.
    /// </summary>
    public class TicketCustomFieldValueChangedEventRest : TicketEventRest
    {
        public TicketCustomFieldValueChangedEventRest() : base(TicketEventType.CustomFieldValueChanged) { }

        [Required]
        public string CustomFieldName { get; set; }

        [Required]
        public bool CustomFieldDeleted { get; set; }

        [Required]
        public TicketCustomFieldModel New { get; set; }

        [Required]
        public TicketCustomFieldModel Old { get; set; }
    }
}
