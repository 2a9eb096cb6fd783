using System;
using Tallarel.Core.Domain;

namespace Tallarel.HelpDesk.Domain.Command.Tickets
{
    /// <summary>
    /// Base command class for tickets with input to allow one command definition
    /// </summary>
    public class BaseTicketCommand<TInput> : ICommand
    {
        /// <summary>
        /// Target ticket id
        /// </summary>
        public Guid TicketId { get; set; }
        /// <summary>
        /// Input which should be provided by deriving command
        /// </summary>
        public TInput Input { get; set; }

        /// <summary>
        /// Override other active attempts
        /// </summary>
        public bool Override { get; set; }
    }
}
