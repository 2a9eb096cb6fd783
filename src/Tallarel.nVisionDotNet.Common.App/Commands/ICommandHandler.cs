/*
 * Ties MediatR request handlers to the command contracts. The one-type forms handle commands
 * without a result, the two-type forms handle commands that return TResponse, and the proxy forms
 * do the same for proxy commands.
 */
using MediatR;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Common.App.Commands;

public interface ICommandHandler<in TCommand> : IRequestHandler<TCommand>
    where TCommand : ICommand
{
}

public interface ICommandHandler<in TCommand, TResponse> : IRequestHandler<TCommand, TResponse>
    where TCommand : ICommand<TResponse>
{
}

public interface IProxyCommandHandler<in TCommand> : IRequestHandler<TCommand>
    where TCommand : IProxyCommand
{
}

public interface IProxyCommandHandler<in TCommand, TResponse> : IRequestHandler<TCommand, TResponse>
    where TCommand : IProxyCommand<TResponse>
{
}
