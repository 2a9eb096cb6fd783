/*
 * Describes an automation action that sends an email notification about a ticket, holding a
 * subject, content and recipient list. The recipients live in one private string joined by spaces,
 * which is split again on every read of Addresses.
 */
using Tallarel.nVision.Web.DomainCore.Attributes;
using Tallarel.Helpdesk.DomainModel.Automations;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class SendTicketEmailNotificationAction : Action, IActionType<TicketActionType>
    {
        public TicketActionType Type => TicketActionType.SendTicketEmailNotification;
        public string Subject { get; set; }
        public string Content { get; set; }

        [NonPublicColumn]
        private string AddressesInDB { get; set; }
        public IEnumerable<string> Addresses
        {
            get
            {
                // A null or empty stored string reads as no addresses; two adjacent spaces would
                // yield an empty entry, and an address containing a space comes back as two
                // entries.
                return !string.IsNullOrEmpty(AddressesInDB) ? AddressesInDB.Split(' ') : Enumerable.Empty<string>();
            }
            set
            {
                // Example: ["a", "b"] is stored as "a b"; an empty list is stored as "" and a null
                // list as null, and both read back as an empty sequence.
                AddressesInDB = value == null ? null : string.Join(" ", value);
            }
        }

        public SendTicketEmailNotificationAction(string subject, IEnumerable<string> addresses, string content)
        {
            Subject = subject;
            Addresses = addresses;
            Content = content;
        }

        protected SendTicketEmailNotificationAction()
        {
        }
    }
}
