/*
 * Generic not-found exception for reference types. Its base message is the type name plus
 * "NotFound", and an optional entity id feeds a more readable Msg.
 */
using System;

namespace Tallarel.Helpdesk.Exceptions
{
    public abstract class NotFoundExceptions : Exception
    {
        protected NotFoundExceptions(string typeName) : base(string.Format("{0}NotFound", typeName)) { }
    }

    public sealed class NotFoundException<T> : NotFoundExceptions
        where T : class
    {
        public object EntityId { get; private set; }

        public string Msg
        {
            get
            {
                // For T = Ticket and id 42, Msg gives "Ticket '42' not found" while Message stays
                // "TicketNotFound". Without an id, the quotes are empty.
                return string.Format("{0} '{1}' not found", typeof(T).Name, EntityId);
            }
        }

        public NotFoundException() : base(typeof(T).Name) { }
        public NotFoundException(object entityId) : base(typeof(T).Name)
        {
            EntityId = entityId;
        }
    }
}
