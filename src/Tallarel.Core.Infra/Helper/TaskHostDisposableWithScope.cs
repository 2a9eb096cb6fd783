/*
 * Adds a Windsor scope to the signal-driven host. Each Work call opens a container scope, marks
 * the scoped core context as a job and runs WorkBody. The generic variants resolve zero to five
 * services once per scope, then call ScopeWork while it returns true. MaxWorkLoop caps those
 * calls, so one scope lives for a bounded number of iterations. Returning true at the cap makes
 * the outer loop call Work again, which opens a fresh scope.
 */
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;
using System.Threading.Tasks;

namespace Tallarel.Core.Infra.Helper
{
    /// <summary>
    /// Owns the container used for scoping and resolving. Subclasses implement WorkBody.
    /// </summary>
    public abstract class TaskHostDisposableWithScopeBase : TaskHostDisposableWithSignal
    {
        private readonly IWindsorContainer _container;

        protected TaskHostDisposableWithScopeBase(IWindsorContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// int.MaxValue converts to 2147483647 as a uint. Override it to renew the scope more
        /// often.
        /// </summary>
        public virtual uint MaxWorkLoop => int.MaxValue;

        public override async Task<bool> Work()
        {
            // The scope is disposed only after the awaited WorkBody completes.
            using (_container.BeginScope())
            {
                // SetJob runs before WorkBody, so services resolved later in the same scope see
                // the context already marked.
                _container.Resolve<Domain.IOriginCoreContext>().SetJob();

                return await WorkBody();
            }
        }

        protected abstract Task<bool> WorkBody();

        /// <summary>
        /// Called during WorkBody, this resolves from the open scope.
        /// </summary>
        protected T Resolve<T>() => _container.Resolve<T>();
    }

    public abstract class TaskHostDisposableWithScope : TaskHostDisposableWithScopeBase
    {
        protected TaskHostDisposableWithScope(IWindsorContainer container) : base(container)
        {
        }

        protected override async Task<bool> WorkBody()
        {
            bool isNextWardWorkIteration = await ScopeWork();

            uint workLoop = 0;

            while (isNextWardWorkIteration && !IsCancellationRequested)
            {
                // The counter is increased before the check, so MaxWorkLoop N allows at most N
                // calls. With N = 3: the first call, then counts 1 and 2 each call again, and
                // count 3 breaks, for three calls. N of 0 or 1 allows one call.
                if (++workLoop >= MaxWorkLoop)
                {
                    break;
                }
                isNextWardWorkIteration = await ScopeWork();
            }

            // The last result is passed up. True here, after the cap, means the outer loop runs
            // Work again in a new scope.
            return isNextWardWorkIteration;
        }

        protected abstract Task<bool> ScopeWork();
    }

    public abstract class TaskHostDisposableWithScope<T> : TaskHostDisposableWithScopeBase
    {
        protected TaskHostDisposableWithScope(IWindsorContainer container) : base(container)
        {
        }

        protected override async Task<bool> WorkBody()
        {
            // Resolved once per scope and reused by every iteration in that scope.
            T a = Resolve<T>();

            bool isNextWardWorkIteration = await ScopeWork(a);

            uint workLoop = 0;

            while (isNextWardWorkIteration && !IsCancellationRequested)
            {
                if (++workLoop >= MaxWorkLoop)
                {
                    break;
                }
                isNextWardWorkIteration = await ScopeWork(a);
            }

            return isNextWardWorkIteration;
        }

        protected abstract Task<bool> ScopeWork(T a1);
    }

    public abstract class TaskHostDisposableWithScope<T1, T2> : TaskHostDisposableWithScopeBase
    {
        protected TaskHostDisposableWithScope(IWindsorContainer container) : base(container)
        {
        }

        protected override async Task<bool> WorkBody()
        {
            // Both services are resolved once per scope in type order and shared across
            // iterations.
            T1 a1 = Resolve<T1>();
            T2 a2 = Resolve<T2>();

            bool isNextWardWorkIteration = await ScopeWork(a1, a2);

            uint workLoop = 0;

            while (isNextWardWorkIteration && !IsCancellationRequested)
            {
                if (++workLoop >= MaxWorkLoop)
                {
                    break;
                }
                isNextWardWorkIteration = await ScopeWork(a1, a2);
            }

            return isNextWardWorkIteration;
        }

        protected abstract Task<bool> ScopeWork(T1 a1, T2 a2);
    }

    public abstract class TaskHostDisposableWithScope<T1, T2, T3> : TaskHostDisposableWithScopeBase
    {
        protected TaskHostDisposableWithScope(IWindsorContainer container) : base(container)
        {
        }

        protected override async Task<bool> WorkBody()
        {
            // Resolved once per scope, as in the other variants.
            T1 a1 = Resolve<T1>();
            T2 a2 = Resolve<T2>();
            T3 a3 = Resolve<T3>();

            bool isNextWardWorkIteration = await ScopeWork(a1, a2, a3);

            uint workLoop = 0;

            while (isNextWardWorkIteration && !IsCancellationRequested)
            {
                if (++workLoop >= MaxWorkLoop)
                {
                    break;
                }
                isNextWardWorkIteration = await ScopeWork(a1, a2, a3);
            }

            return isNextWardWorkIteration;
        }

        protected abstract Task<bool> ScopeWork(T1 a1, T2 a2, T3 a3);
    }

    public abstract class TaskHostDisposableWithScope<T1, T2, T3, T4> : TaskHostDisposableWithScopeBase
    {
        protected TaskHostDisposableWithScope(IWindsorContainer container) : base(container)
        {
        }

        protected override async Task<bool> WorkBody()
        {
            // Resolved once per scope, as in the other variants.
            T1 a1 = Resolve<T1>();
            T2 a2 = Resolve<T2>();
            T3 a3 = Resolve<T3>();
            T4 a4 = Resolve<T4>();

            bool isNextWardWorkIteration = await ScopeWork(a1, a2, a3, a4);

            uint workLoop = 0;

            while (isNextWardWorkIteration && !IsCancellationRequested)
            {
                if (++workLoop >= MaxWorkLoop)
                {
                    break;
                }
                isNextWardWorkIteration = await ScopeWork(a1, a2, a3, a4);
            }

            return isNextWardWorkIteration;
        }

        protected abstract Task<bool> ScopeWork(T1 a1, T2 a2, T3 a3, T4 a4);
    }

    public abstract class TaskHostDisposableWithScope<T1, T2, T3, T4, T5> : TaskHostDisposableWithScopeBase
    {
        protected TaskHostDisposableWithScope(IWindsorContainer container) : base(container)
        {
        }

        protected override async Task<bool> WorkBody()
        {
            // Resolved once per scope, as in the other variants.
            T1 a1 = Resolve<T1>();
            T2 a2 = Resolve<T2>();
            T3 a3 = Resolve<T3>();
            T4 a4 = Resolve<T4>();
            T5 a5 = Resolve<T5>();

            bool isNextWardWorkIteration = await ScopeWork(a1, a2, a3, a4, a5);

            uint workLoop = 0;

            while (isNextWardWorkIteration && !IsCancellationRequested)
            {
                if (++workLoop >= MaxWorkLoop)
                {
                    break;
                }
                isNextWardWorkIteration = await ScopeWork(a1, a2, a3, a4, a5);
            }

            return isNextWardWorkIteration;
        }

        protected abstract Task<bool> ScopeWork(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5);
    }
}
