/*
 * Entity that holds one outgoing email already serialized to a string, with a Guid key and a UTC
 * creation time.
 */
using System;
// ReSharper disable AutoPropertyCanBeMadeGetOnly.Local

namespace Tallarel.Core.Domain.Entity.Utils.Email;

public class LocalEmailMessage
    : Tallarel.nVision.Web.DomainCore.IEntity<Guid>
    , Tallarel.nVision.Web.DomainCore.IEntity
{
    /// <summary>
    /// Fills all three properties. The string is kept exactly as passed, and null or empty values
    /// are not checked.
    /// </summary>
    public LocalEmailMessage(string serializedOutgoingEmail)
    {
        OutgoingEmail = serializedOutgoingEmail;
        CreationDate = DateTime.UtcNow;
        Id = Guid.NewGuid();
    }

    // ReSharper disable once UnusedMember.Local - parameterless constructor for EF serializer
    protected LocalEmailMessage()
    {
    }

    public DateTime CreationDate { get; protected set; }

    public Guid Id { get; protected set; }

    public string OutgoingEmail { get; protected set; }
}
