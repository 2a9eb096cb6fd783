/*
 * A bag of named integer counters in four public dictionaries (Count, Users, Tickets,
 * TicketEvents), each created empty by the constructor so callers can add entries without null
 * checks.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel.Statistics
{
    public class Db
    {
        public Dictionary<string, int> Count;
        public Db()
        {
            Count = new Dictionary<string, int>();
            Users = new Dictionary<string, int>();
            Tickets = new Dictionary<string, int>();
            TicketEvents = new Dictionary<string, int>();
        }

        public Dictionary<string, int> Users;
        public Dictionary<string, int> Tickets;
        public Dictionary<string, int> TicketEvents;
    }
}
