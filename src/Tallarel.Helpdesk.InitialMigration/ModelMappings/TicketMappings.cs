/*
 * Keeps two lookups keyed by legacy ticket id: the created Ticket entity and the ticket's original
 * message id. One AddMapping call fills both, so they stay in step.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Tallarel.Helpdesk.InitialMigration.WriteModel;

namespace Tallarel.Helpdesk.InitialMigration.ModelMappings
{
    public class TicketMappings
    {
        private Dictionary<int, Ticket> _mappings = new Dictionary<int, Ticket>();

        private Dictionary<int, string> _messageIds = new Dictionary<int, string>();

        /// <summary>
        /// This is a live view of the dictionary keys, so tickets mapped later also appear in it.
        /// </summary>
        public IEnumerable<int> MappedTickets => _mappings.Keys;

        public void AddMapping(HdTicket hdTicket, Ticket entity)
        {
            // A duplicate ticket id throws ArgumentException here, before the message id line
            // runs, so the two dictionaries stay consistent.
            _mappings.Add(hdTicket.HdTicketId, entity);
            _messageIds.Add(hdTicket.HdTicketId, hdTicket.MessageId);
        }

        public bool IsMapped(int id)
        {
            return _mappings.ContainsKey(id);
        }

        public Ticket MapTicket(int id)
        {
            if (_mappings.ContainsKey(id))
            {
                return _mappings[id];
            }
            throw new ArgumentException($"Failed to map ticket with id {id}");
        }


        /// <summary>
        /// Returns whatever MessageId was stored, which may be null. It throws only when the ticket
        /// id itself was never mapped.
        /// </summary>
        public string MapTicketMessageId(int id)
        {
            if (_messageIds.ContainsKey(id))
            {
                return _messageIds[id];
            }
            throw new ArgumentException($"Failed to map ticket message id for ticket id {id}");
        }
    }
}
