/*
 * Resolves a Ticket from a string that holds either its Guid or its integer id, loading it through
 * ITicketRepository. Reading a ticket directly from JSON is not supported, and both reader
 * overloads throw.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Serialization.ToEntityConverters;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.RestApi.Serialization.ToEntityConverters
{
    public class TicketFromPrimitiveConverter : IEntityFromPrimitiveConverter<Ticket>
    {
        private readonly ITicketRepository _ticketRepository;

        public TicketFromPrimitiveConverter(ITicketRepository ticketRepository)
        {
            _ticketRepository = ticketRepository; 
        }

        public Ticket Convert(JsonReader reader, JsonSerializer serializer)
        {
            // Fully qualified because System is also imported and has its own
            // NotSupportedException.
            throw new Tallarel.nVision.Web.Exceptions.NotSupportedException();
        }

        public Ticket Convert(string input)
        {
            Guid guid;
            // The Guid form is tried first. For example, "42" is not a Guid, so it falls through
            // to the integer lookup Get(42).
            if (Guid.TryParse(input, out guid))
            {
                return _ticketRepository.Get(guid);
            }

            int id;
            if (int.TryParse(input, out id))
            {
                return _ticketRepository.Get(id);
            }

            // Text that is neither a Guid nor an integer, such as "abc", an empty string or null,
            // ends here.
            throw new ArgumentException<Ticket>("cannot convert to ticket: " + input);
        }

        public object ConvertToObject(JsonReader reader, JsonSerializer serializer)
        {
            throw new Tallarel.nVision.Web.Exceptions.NotSupportedException();
        }

        public object ConvertToObject(string input)
        {
            return Convert(input);
        }
    }
}
