/*
 * Carries a single identifier of caller-chosen type, readable and writable.
 */
using Tallarel.Helpdesk.Tickets;

namespace Tallarel.Helpdesk.RestApi.Models
{
    public class GetItem<TId>
    {
        public TId Id
        {
            get;
            set;
        }
    }
}
