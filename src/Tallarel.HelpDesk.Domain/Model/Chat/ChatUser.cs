/*
 * Chat presence record keyed by user id, holding a status and when it last changed. The
 * parameterless constructor stamps the current UTC time, and the other constructor runs it first.
 */
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.HelpDesk.Domain.Model.Chat;

public class ChatUser : IEntity<int>
{
    public ChatUser(int userId, Status status, DateTime? lastUpdated = null)
        : this()
    {
        Id = userId;
        Status = status;
        // When no time is given, the UTC stamp set by this() stays in place.
        if (lastUpdated.HasValue)
        {
            LastUpdated = lastUpdated.Value;
        }
    }

    public ChatUser()
    {
        LastUpdated = DateTime.UtcNow;
    }

    public int Id { get; set; }

    public DateTime LastUpdated { get; set; }

    public Status Status { get; set; }

    public override string ToString() => Status.ToString();
}
