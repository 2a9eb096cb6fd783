using MediatR;
using Tallarel.nVisionDotNet.Common.Contracts.Json;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;

namespace Tallarel.nVisionDotNet.Common.Contracts.Commands;

/// <summary>
/// A command that changes state inside its module; the unit of work saves after its handler.
/// </summary>
[JsonDerivableType]
public interface IBaseCommand : IMessage
{
}

public interface ICommand : IRequest, IBaseCommand
{
}

public interface ICommand<out TResponse> : IRequest<TResponse>, IBaseCommand
{
}

/// <summary>
/// A command written to the module's outbox and dispatched later, in its own scope.
/// </summary>
public interface IAsyncCommand : ICommand
{
}

/// <summary>
/// An async command that is never stored: it is handed to the in-memory channel once the unit of
/// work has saved.
/// </summary>
public interface IAsyncInMemoryCommand : IAsyncCommand
{
}

/// <summary>
/// A command that is passed on to the nVision server; it has no unit of work of its own.
/// </summary>
public interface IBaseProxyCommand : IMessage
{
}

public interface IProxyCommand : IRequest, IBaseProxyCommand
{
}

public interface IProxyCommand<out TResponse> : IRequest<TResponse>, IBaseProxyCommand
{
}
