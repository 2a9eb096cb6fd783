/*
 * Not-found exceptions in two families. The first is keyed by error code and keeps the identifier
 * both as text and inside an anonymous AdditionalData object. The second stores only the id in
 * AdditionalData and turns it into a NotFoundResponse. Every constructor in the second family
 * stores a TId, which ToResponse casts back.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Common.App.Exceptions;

public class NotFoundException<TErrorCode> : BaseException<TErrorCode>
{
    /// <summary>
    /// This is the text form of the identifier. The Guid and int overloads use ToString, while
    /// AdditionalData keeps the typed value; for example, int 42 gives Identifier "42" and
    /// AdditionalData { Identifier = 42 }.
    /// </summary>
    public string Identifier { get; }

    public NotFoundException(Guid identifier, TErrorCode errorCode, string message) : base(message)
    {
        Identifier = identifier.ToString();
        ErrorCode = errorCode;
        AdditionalData = new { Identifier = identifier };
    }

    public NotFoundException(string identifier, TErrorCode errorCode, string message) : base(message)
    {
        Identifier = identifier;
        ErrorCode = errorCode;
        AdditionalData = new { Identifier = identifier };
    }

    public NotFoundException(int identifier, TErrorCode errorCode, string message) : base(message)
    {
        Identifier = identifier.ToString();
        ErrorCode = errorCode;
        AdditionalData = new { Identifier = identifier };
    }
}

public abstract class NotFoundException : BaseException
{
    public abstract NotFoundResponse ToResponse();
}

public class NotFoundException<TEntity, TId> : NotFoundException where TEntity : IEntity<TId>
{
    public NotFoundException(IEntity<TId> entity)
    {
        // Only the entity's Id is kept, so the response is built from the same stored value
        // whichever constructor ran.
        AdditionalData = entity.Id;
    }

    public NotFoundException(TId id)
    {
        AdditionalData = id;
    }

    public override NotFoundResponse ToResponse()
    {
        // RecordType is the entity type's short name, without its namespace.
        return new NotFoundResponse<TId>()
        {
            RecordType = typeof(TEntity).Name,
            Id = (TId)AdditionalData
        };
    }
}

public class NotFoundSimpleException<TId> : NotFoundException
{
    public NotFoundSimpleException(TId id)
    {
        AdditionalData = id;
    }

    public override NotFoundResponse ToResponse()
    {
        // With no entity type to name, RecordType is left as an empty string.
        return new NotFoundResponse<TId>()
        {
            RecordType = string.Empty,
            Id = (TId)AdditionalData
        };
    }
}
