/*
 * Holds the settings of an email notification action: subject, content, addresses, user ids, and
 * flags for the assignee and the requester. Each of the two lists is kept as one string behind a
 * private column and parsed again on every read. Equals compares the two lists as sets and the
 * other fields by value.
 */
using Tallarel.nVision.Web.DomainCore.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions
{
    public class SendTicketEmailNotificationAction : AutomationAction
    {
        public SendTicketEmailNotificationAction() { }

        public SendTicketEmailNotificationAction(string subject, string content, IEnumerable<string> addresses, IEnumerable<int> userIds, bool toAssignee, bool toRequester)
        {
            EmailSubject = subject;
            Addresses = addresses;
            Content = content;
            UserIds = userIds;
            ToRequester = toRequester;
            ToAssignee = toAssignee;
        }

        public bool ToAssignee { get; set; }
        public bool ToRequester { get; set; }

        public IEnumerable<string> Addresses
        {
            get
            {
                // A null or empty stored string reads back as an empty sequence, so setting null
                // and setting an empty list give the same read result.
                if (!string.IsNullOrEmpty(AddressesInDB))
                {
                    return AddressesInDB.Split(' ');
                }
                return Enumerable.Empty<string>();
            }
            set
            {               
                AddressesInDB = value == null ? null : string.Join(" ", value);
            }
        }

        public override TicketActionType Type { get { return TicketActionType.SendEmailNotification; } }


        [NotMapped]
        public IEnumerable<int> UserIds
        {
            get
            {
                if (!string.IsNullOrEmpty(UserIdsInDB))
                {
                    // Splits on commas and parses each piece, so "3,7" reads as [3, 7]; a piece
                    // that is not an integer makes int.Parse throw.
                    return UserIdsInDB.Split(',').Select(v => int.Parse(v)).ToList();
                }
                return Enumerable.Empty<int>();
            }
            set
            {
                UserIdsInDB = value != null? string.Join(",", value) : null;
            }
        }

        [NonPublicColumn]
        private string AddressesInDB { get; set; }

        [NonPublicColumn]
        private string UserIdsInDB { get; set; }

        public override bool Equals(AutomationAction other)
        {
            var typedOther = other as SendTicketEmailNotificationAction;
            if (typedOther == null) return false;

            // The count checks together with an empty Except ignore order, so user ids [1, 2]
            // equal [2, 1]. The subject and content are compared with string equality.
            return typedOther.EmailSubject == this.EmailSubject &&
                typedOther.Content == this.Content &&
                typedOther.ToRequester == this.ToRequester &&
                typedOther.ToAssignee == this.ToAssignee &&
                typedOther.UserIds.Count() == this.UserIds.Count() &&
                !typedOther.UserIds.Except(this.UserIds).Any() &&
                typedOther.Addresses.Count() == this.Addresses.Count() &&
                !typedOther.Addresses.Except(this.Addresses).Any();
        }
    }
}
