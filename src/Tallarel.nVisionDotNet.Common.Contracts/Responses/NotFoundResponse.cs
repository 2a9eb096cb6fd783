/*
 * Not-found payload naming the record type, plus a generic subclass that adds the id.
 */
namespace Tallarel.nVisionDotNet.Common.Contracts.Responses;

public class NotFoundResponse
{
    public required string RecordType { get; init; }
}

public class NotFoundResponse<TId>: NotFoundResponse
{
    public required TId Id { get; init; }
}
