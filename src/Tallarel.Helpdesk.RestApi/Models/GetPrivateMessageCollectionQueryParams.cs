/*
 * Collection query for private messages that adds an integer Id to the inherited filter and
 * ordering parameters.
 */
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Helpdesk.Chat.Ordering;
using Tallarel.Core.Domain.Model.Rest;

namespace Tallarel.Helpdesk.RestApi.Models
{
    public class GetPrivateMessageCollectionQueryParams :
        GetCollectionQueryParams<PrivateMessageSpecification, PrivateMessageOrdering>
    {
        public int Id { get; set; }
    }
}
