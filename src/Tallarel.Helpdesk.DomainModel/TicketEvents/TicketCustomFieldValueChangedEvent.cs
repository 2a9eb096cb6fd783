/*
 * Records a change of a custom field's value on a ticket, with a caller-supplied time and both the
 * new and the old value held as strings.
 */
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.Tickets;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketCustomFieldValueChangedEvent : TicketEvent
    {
        /// <summary>
        /// Only a field whose Visibility is Public marks the event as affecting the end user's
        /// last-update date; any other visibility leaves the flag false. customField is
        /// dereferenced inside the base call, so passing null throws before the body runs.
        /// </summary>
        internal TicketCustomFieldValueChangedEvent(
            Origin origin,
            Ticket ticket,
            DateTime eventCreationDate,
            CustomField customField,
            string newTicketCustomFieldValue,
            string oldTicketCustomFieldValue)
            : base(origin, ticket, eventCreationDate, TicketEventType.CustomFieldValueChanged, customField.Visibility == CustomFieldVisibility.Public)
        {
            CustomField = customField;
            NewTicketCustomFieldValue = newTicketCustomFieldValue;
            OldTicketCustomFieldValue = oldTicketCustomFieldValue;
        }

        protected TicketCustomFieldValueChangedEvent()
        {
        }
    }
}
