/*
 * Marks a MediatR request that returns TResponse as a query message.
 */
using MediatR;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;

namespace Tallarel.nVisionDotNet.Common.Contracts.Queries;

public interface IQuery<out TResponse> : IRequest<TResponse>, IMessage
{
}
