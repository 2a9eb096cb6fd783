/*
 * Holds a mail domain and a switch for incoming email handling.
 */
namespace Tallarel.Core.Domain.Model.Courier.Settings {
    public class EmailSettings  {
        public string Domain { get; set; }

        public bool IncomingEmailHandlerEnabled { get; set; }
    }
}
