/*
 * Opens a Windsor scope, resolves every registered TService, and runs the action on each one.
 * Failures are logged, and every resolved service is released when the loop ends, even after an
 * error.
 */
using System;
using Castle.Windsor;
using Castle.MicroKernel.Lifestyle;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Core.App.Helper.Utils
{
    public static class WindsorContainerExtensions
    {
        public static void RunInScope<TService>(
            this IWindsorContainer container,
            Action<TService> action,
            bool throwOnError)
        {
            using (container.BeginScope())
            {
                // All services are resolved once, up front, so that the finally block releases
                // exactly the same instances.
                var services = container.ResolveAll<TService>();

                try
                {
                    foreach (var service in services)
                    {
                        try
                        {
                            // If throwOnError is false, a failing service is logged and the loop
                            // moves on to the next one. If it is true, the exception is rethrown,
                            // the outer catch logs it again with the service type name, and it is
                            // then rethrown to the caller.
                            action(service);
                        }
                        catch (Exception e)
                        {
                            // The logger factory is resolved only when an action fails.
                            var factory = container.Resolve<ILoggerFactory>();
                            var logger = factory.Get(null);
                            logger.Error(e, "Error during initialization");

                            if (throwOnError)
                            {
                                throw;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    var factory = container.Resolve<ILoggerFactory>();
                    var logger = factory.Get(null);
                    logger.Error(e, "Error during running " + typeof(TService).Name + " in scope");
                    throw;
                }
                finally
                {
                    // Each resolved service is released, including any not yet run after an error,
                    // before the scope is disposed.
                    foreach (var service in services)
                    {
                        container.Release(service);
                    }
                }
            }
        }
    }
}
