/*
 * Stores one custom field's value on a ticket, with a typed slot for each kind of field, and adds
 * extension methods that test and copy those values by field type. Text, select and multi-select
 * values all live in TextValue; multi-select lists pass through it via TextValues. IsEmpty and
 * Update both switch on CustomField.Type, so the CustomField navigation must be loaded before
 * either runs. Update copies only the slot that matches the target field's type.
 */
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.Extensions;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;


namespace Tallarel.Helpdesk.DomainModel.Tickets
{
    public class TicketCustomField : IEntity<Guid>
    {
        public Guid Id { get; private set; }
        
        public Guid TicketId { get; private set; }
        public virtual Ticket Ticket { get; private set; }
        
        public Guid CustomFieldId { get; private set; }
        public virtual CustomField CustomField { get; private set; }

        //values        
        public string TextValue { get; set; }
        public List<string> TextValues
        {
            get
            {
                // Only multi-select fields expose a list; every other type returns null, even when
                // TextValue holds text. The getter needs CustomField to be loaded.
                return CustomField.Type == CustomFieldType.MultiSelect ? TextValue.ToListOfString() : null;
            }
            set
            {
                // The setter does not check the field type, so any list is serialized into
                // TextValue.
                TextValue = value.SerializeToString();
            }
        }

        public int? NumberIntValue { get; set; }

        public decimal? NumberDecimalValue { get; set; }

        public bool? BoolValue { get; set; }

        public DateTime? DateTimeValue { get; set; }


        /// <summary>
        /// Each new value gets a fresh Guid; the ticket and field links are left unset.
        /// </summary>
        public TicketCustomField()
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Reads the Ids from both objects, so neither argument may be null.
        /// </summary>
        public TicketCustomField(Ticket ticket, CustomField customField) : this()
        {
            //(Relationship)
            TicketId = ticket.Id;
            Ticket = ticket;
            CustomFieldId = customField.Id;
            CustomField = customField;
        }
        
    }


    public static class TicketCustomFieldExtensions
    {
        /// <summary>
        /// A null value counts as empty. Text and select values are empty when null or "".
        /// Multi-select values are empty when the parsed list is null or has no items. The other
        /// types are empty when their slot is null, and any unhandled type also reports empty.
        /// </summary>
        public static bool IsEmpty(this TicketCustomField ticketCustomField)
        {
            if (ticketCustomField == null)
            {
                return true;
            }

            switch (ticketCustomField.CustomField.Type)
            {
                case CustomFieldType.Text:
                    {
                        return string.IsNullOrEmpty(ticketCustomField.TextValue);
                    }
                case CustomFieldType.Select:
                    {
                        return string.IsNullOrEmpty(ticketCustomField.TextValue);
                    }
                case CustomFieldType.MultiSelect:
                    {
                        // TextValues is null for non-multi-select types, and the ?? 0 treats a
                        // missing list like an empty one.
                        return (ticketCustomField.TextValues?.Count ?? 0) == 0;
                    }
                case CustomFieldType.Bool:
                    {
                        return ticketCustomField.BoolValue == null;
                    }
                case CustomFieldType.NumberInt:
                    {
                        return ticketCustomField.NumberIntValue == null;
                    }
                case CustomFieldType.NumberDecimal:
                    {
                        return ticketCustomField.NumberDecimalValue == null;
                    }
                // Date and DateTime fields share the DateTimeValue slot.
                case CustomFieldType.Date:
                     {
                        return ticketCustomField.DateTimeValue == null;
                    }
                case CustomFieldType.DateTime:
                    {
                        return ticketCustomField.DateTimeValue == null;
                    }
                default:
                    {
                        return true;
                    }
            }
        }

        /// <summary>
        /// Updates current object with particular values of another custom field
        /// </summary>
        /// <param name="ticketCustomField"></param>
        /// <param name="otherTicketCustomField"></param>
        /// <returns>True, when any property of current object has changed</returns>
        public static bool Update(this TicketCustomField ticketCustomField, TicketCustomField otherTicketCustomField)
        {
            var anyChanged = false;

            // Values are copied only between entries for the same custom field. A different
            // CustomFieldId leaves the target untouched and returns false.
            if (ticketCustomField.CustomFieldId != otherTicketCustomField.CustomFieldId)
            {
                return false;
            }

            // The type comes from the target's field, and only that slot is compared and copied;
            // values in the source's other slots are ignored.
            var type = ticketCustomField.CustomField.Type;
            switch (type)
            {
                case CustomFieldType.Text:
                case CustomFieldType.Select:
                case CustomFieldType.MultiSelect:
                    {
                        // Multi-select values are compared as their serialized TextValue strings,
                        // not as parsed lists.
                        if (ticketCustomField.TextValue != otherTicketCustomField.TextValue)
                        {
                            ticketCustomField.TextValue = otherTicketCustomField.TextValue;
                            anyChanged = true;
                        }
                    }
                    break;
                case CustomFieldType.NumberInt:
                    {
                        if (ticketCustomField.NumberIntValue != otherTicketCustomField.NumberIntValue)
                        {
                            ticketCustomField.NumberIntValue = otherTicketCustomField.NumberIntValue;
                            anyChanged = true;
                        }
                    }
                    break;
                case CustomFieldType.NumberDecimal:
                    {
                        if (ticketCustomField.NumberDecimalValue != otherTicketCustomField.NumberDecimalValue)
                        {
                            ticketCustomField.NumberDecimalValue = otherTicketCustomField.NumberDecimalValue;
                            anyChanged = true;
                        }
                    }
                    break;
                case CustomFieldType.Bool:
                    {
                        if (ticketCustomField.BoolValue != otherTicketCustomField.BoolValue)
                        {
                            ticketCustomField.BoolValue = otherTicketCustomField.BoolValue;
                            anyChanged = true;
                        }
                    }
                    break;
                case CustomFieldType.Date:
                case CustomFieldType.DateTime:
                    {
                        if (ticketCustomField.DateTimeValue != otherTicketCustomField.DateTimeValue)
                        {
                            ticketCustomField.DateTimeValue = otherTicketCustomField.DateTimeValue;
                            anyChanged = true;
                        }
                    }
                    break;
                // A type not listed here changes nothing, and the method returns false.
                default:
                    break;
            }

            return anyChanged;
        }
    }
}
