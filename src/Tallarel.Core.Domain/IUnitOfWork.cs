/*
 * Runs commands and queries asynchronously and exposes the event bus. It saves changes either
 * synchronously or asynchronously.
 */
using System.Threading.Tasks;

namespace Tallarel.Core.Domain;

public interface IUnitOfWork
{
    Task<bool> ExecuteCommand<TCommand>(TCommand cmd)
        where TCommand : ICommand;

    Task<TResult> GetQueryResult<TQuery, TResult>(TQuery query)
        where TQuery : IQuery<TResult>;

    ICoreEventBus EventBus { get; }

    void SaveChanges();

    Task SaveChangesAsync();
}
