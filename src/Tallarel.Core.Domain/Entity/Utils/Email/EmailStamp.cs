/*
 * Abstract base that records one email between two TUser users. It holds a Guid key, a message id
 * and a UTC creation time.
 */
using System;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.Core.Domain.Entity.Utils.Email;

public abstract class EmailStamp<TUser>
    : Tallarel.nVision.Web.DomainCore.IEntity<Guid>
    , Tallarel.nVision.Web.DomainCore.IEntity
    where TUser : CoreUser
{
    /// <summary>
    /// Draws a fresh Guid and reads the UTC clock here, so each stamp gets its key and time once,
    /// when it is built.
    /// </summary>
    protected EmailStamp(TUser from, TUser to, string messageId)
    {
        Id = Guid.NewGuid();
        MessageId = messageId;
        CreationDate = DateTime.UtcNow;
        From = from;
        To = to;
    }

    protected EmailStamp()
    {
    }

    public DateTime CreationDate { get; protected set; }
    public virtual TUser From { get; protected set; } = null!;
    public Guid Id { get; protected set; }
    public string MessageId { get; protected set; } = null!;
    public virtual TUser To { get; protected set; } = null!;
}
