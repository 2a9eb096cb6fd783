using System.Threading.Tasks;
using Castle.Windsor;
using Tallarel.Core.App.CommandExecutor;
using Tallarel.Core.Domain;

namespace Tallarel.Core.App
{
    /// <summary>
    /// Runs commands and queries through the handlers that RegisterCommands made known, each in
    /// the module container; saving and the event bus are the module's own.
    /// </summary>
    public abstract class UnitOfWork : IUnitOfWork
    {
        protected readonly IWindsorContainer _container;

        protected UnitOfWork(IWindsorContainer container)
        {
            _container = container;
        }

        public abstract ICoreEventBus EventBus { get; }

        public async Task<bool> ExecuteCommand<TCommand>(TCommand cmd)
            where TCommand : ICommand
        {
            await _container.Resolve<HandlerContainer>().Register<TCommand>(_container);

            var handler = _container.Resolve<ICommandHandler<TCommand>>();
            try
            {
                return await handler.HandleCommand(cmd);
            }
            finally
            {
                _container.Release(handler);
            }
        }

        public async Task<TResult> GetQueryResult<TQuery, TResult>(TQuery query)
            where TQuery : IQuery<TResult>
        {
            await _container.Resolve<HandlerContainer>().Register<TQuery, TResult>(_container);

            var handler = _container.Resolve<IQueryHandler<TQuery, TResult>>();
            try
            {
                return await handler.HandleQuery(query);
            }
            finally
            {
                _container.Release(handler);
            }
        }

        public abstract void SaveChanges();

        public abstract Task SaveChangesAsync();

        /// <summary>
        /// Wakes the module's event-bus host, so the events just saved are handed out at once.
        /// </summary>
        protected void SignalEventBus()
        {
            _container.Resolve<IEventBusSignal>().StartEventProcessing();
        }
    }
}
