/*
 * Commits pending changes and returns an integer result. SavedChanges handlers take a cancellation
 * token and return a ValueTask.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Common.App.DataAccess;

public interface IUnitOfWork
{
    event SavedChangesDelegate? SavedChanges;

    Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
}

public delegate ValueTask SavedChangesDelegate(CancellationToken cancellationToken);
