/*
 * Collection query for room issues that adds a Guid Id to the inherited filter and ordering
 * parameters.
 */
using System;
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Helpdesk.Chat.Ordering;
using Tallarel.Core.Domain.Model.Rest;

namespace Tallarel.Helpdesk.RestApi.Models
{
    public class GetRoomIssueCollectionQueryParams :
        GetCollectionQueryParams<RoomIssueSpecification, RoomIssueOrdering>
    {
        public Guid Id { get; set; }
    }
}
