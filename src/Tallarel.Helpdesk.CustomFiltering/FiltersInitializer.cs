/*
 * At startup, when forced or when the Helpdesk module is active for the app, finds each type in
 * this assembly assignable to ICustomFilteringInitializer, apart from the interface itself, and
 * runs its Initialize. Each initializer runs in its own container scope. In that scope the core
 * context is first marked as a job and change detection is turned off, and only then is the
 * initializer resolved.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.CustomFiltering.Initializers;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.CustomFiltering
{
    public class FiltersInitializer : IStartupInitializer
    {
        private readonly IWindsorContainer _container;
        private readonly ILogger _logger;

        public FiltersInitializer(IWindsorContainer container, ILoggerFactory loggerFactory)
        {
            _container = container;
            _logger = loggerFactory.Get();
        }

        public void Initialize(bool force)
        {
            // A null module list makes the comparison false, so without force nothing runs.
            if (force || _container.Resolve<IActiveModulesConfig>().NVisionActiveModules?.IsModuleActiveInApp(NVisionActiveModules.Helpdesk) == true)
            {
                _logger.Info("Initializing custom filtering...");
                InitializeUserCustomFilters();
                _logger.Info("Initializing custom filtering... Done");
            }
        }

        private IEnumerable<Type> GetTypesImplemented<TInterface>()
        {
            var initializerType = typeof(TInterface);

            return this.GetType().Assembly.GetTypes()
                .Where(type => type != initializerType && initializerType.IsAssignableFrom(type));
        }

        private void InitializeUserCustomFilters()
        {
            foreach (var type in GetTypesImplemented<ICustomFilteringInitializer>())
            {
                // A new scope per initializer keeps scoped services of one run apart from the
                // next. The two setup calls come first so they are in place before the initializer
                // is resolved and run.
                using (_container.BeginScope())
                {
                    _container.Resolve<IOriginCoreContext>().SetJob();
                    _container.Resolve<IDbContextSettingsService>().DisableChangeDetection();

                    ((ICustomFilteringInitializer)_container.Resolve(type))
                        .Initialize();
                }
            }
        }
    }
}
