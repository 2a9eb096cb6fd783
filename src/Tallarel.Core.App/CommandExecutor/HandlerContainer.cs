/*
 * Finds handler classes by reflection and registers them with a Windsor container when they are
 * first asked for. Each type passed to RegisterAssembly stands for its whole assembly, and the
 * assemblies are scanned from the most recently added back to the first. For a command or query
 * type, the Register methods look for a concrete class that implements the matching closed handler
 * interface and register the first match as transient. Both Register overloads share one
 * semaphore, so at any moment only one of them runs the check-then-register sequence.
 * RegisterAssembly has to be called before Register, or no handler can be found.
 */
using Tallarel.Core.Domain;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;


namespace Tallarel.Core.App.CommandExecutor
{
    public class HandlerContainer
    {
        /// <summary>
        /// Holds marker types, not assemblies: the scan reads each entry's Assembly. Two marker
        /// types from the same assembly make that assembly be scanned twice.
        /// </summary>
        private readonly List<Type> _assemblies = new List<Type>();
        /// <summary>
        /// Has an initial count of 1, so it works as an async lock shared by both Register
        /// overloads.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);

        public void RegisterAssembly<TAssembly>()
        {
            _assemblies.Add(typeof(TAssembly));
        }

        /// <summary>
        /// This is a lazy iterator, so the reflection scan runs only when the result is enumerated.
        /// It yields every concrete type that implements any closed ICommandHandler&lt;&gt;.
        /// </summary>
        public IEnumerable<Type> Resolve()
        {
            var handlerType = typeof(ICommandHandler<>);
            for (var i = _assemblies.Count - 1; i >= 0; i--)
            {
                foreach (var type in _assemblies[i].Assembly.GetTypes())
                {
                    // Comparing generic type definitions lets a handler for any command type
                    // match.
                    if (IsConcrete(type) && type.FindInterfaces(
                        (ti, o) => ti.IsGenericType && ti.GetGenericTypeDefinition() == handlerType, null).Any())
                    {
                        yield return type;
                    }
                }
            }
        }

        public IEnumerable<Type> Resolve<TCommand>()
            where TCommand : ICommand
        {
            return Resolve(typeof(ICommandHandler<TCommand>));
        }

        /// <summary>
        /// Needs an exact match with the closed interface, so it serves both command handlers and
        /// query handlers.
        /// </summary>
        private IEnumerable<Type> Resolve(Type handlerType)
        {
            for (var i = _assemblies.Count - 1; i >= 0; i--)
            {
                foreach (var type in _assemblies[i].Assembly.GetTypes())
                {
                    if (IsConcrete(type) && type.FindInterfaces(
                        (ti, o) => ti == handlerType, null).Any())
                    {
                        yield return type;
                    }
                }
            }
        }

        public async Task Register<TCommand>(IWindsorContainer container)
            where TCommand : ICommand
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                // Returns early if the container already has a handler for this command, which
                // makes repeated calls do nothing. The check runs inside the lock so that two
                // concurrent callers cannot both register a handler.
                if (container.ResolveAll<ICommandHandler<TCommand>>().Any())
                {
                    return;
                }

                // FirstOrDefault stops the scan at the first match. Because later-registered
                // assemblies are scanned first, a handler in one of them wins over a handler in an
                // earlier one.
                var type = Resolve<TCommand>().FirstOrDefault();
                if (type == null)
                {
                    throw new NotImplementedException("Handler for commend: " + typeof(TCommand).Name + " not found!");
                }

                container.Register(Component.For<ICommandHandler<TCommand>>()
                    .ImplementedBy(type)
                    .LifestyleTransient());
            }
            finally
            {
                // The lock is released in finally, so the NotImplementedException, or a failure in
                // the container, does not leave it held and block every later Register call.
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Does the same as the command overload, but for IQueryHandler&lt;TQuery, TResult&gt;, and
        /// looks it up with an exact interface match.
        /// </summary>
        public async Task Register<TQuery, TResult>(IWindsorContainer container)
            where TQuery : IQuery<TResult>
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                if (container.ResolveAll<IQueryHandler<TQuery, TResult>>().Any())
                {
                    return;
                }

                var type = Resolve(typeof(IQueryHandler<TQuery, TResult>)).FirstOrDefault();
                if (type == null)
                {
                    throw new NotImplementedException("Handler for query: " + typeof(TQuery).Name + " not found!");
                }

                container.Register(Component.For<IQueryHandler<TQuery, TResult>>()
                    .ImplementedBy(type)
                    .LifestyleTransient());
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Abstract classes and interfaces cannot be instantiated as components. Static classes are
        /// abstract in metadata, so they are excluded as well.
        /// </summary>
        private bool IsConcrete(Type type)
        {
            return !type.IsAbstract && !type.IsInterface;
        }
    }
}
