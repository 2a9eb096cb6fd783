using System.Collections.Generic;
using System.Linq;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Core.DataContext
{
    /// <summary>
    /// Creates and migrates one module's schema, then runs the module's data initializers; at
    /// service start it runs the module's startup initializers.
    /// </summary>
    public abstract class MigrationServiceBase
    {
        protected readonly ILogger _logger;
        protected readonly IRdbmsConfig _rdbmsConfig;
        protected readonly string _moduleName;
        protected readonly IWindsorContainer _container;

        protected MigrationServiceBase(ILoggerFactory loggerFactory, IRdbmsConfig rdbmsConfig, string moduleName, IWindsorContainer container)
        {
            _logger = loggerFactory.Get(GetType().FullName);
            _rdbmsConfig = rdbmsConfig;
            _moduleName = moduleName;
            _container = container;
        }

        public abstract void CreateInitialDatabaseSchema();

        protected abstract AxDbMigrator GetDbMigrator();

        public int PendingMigrationsCount() => GetDbMigrator().GetPendingMigrations().Count();

        /// <summary>
        /// Applies the pending migrations; what a module's own way of running them leaves pending
        /// is applied one by one after it. The data initializers run in either case.
        /// </summary>
        public virtual void ApplyPendingMigrations()
        {
            var db = GetDbMigrator();
            var migrations = db.GetPendingMigrations().ToList();
            if (migrations.Any())
            {
                _logger.Info($"{_moduleName}: Applying {migrations.Count} pending migrations...");
                RunMigrations(migrations, db);
                var rest = GetDbMigrator();
                if (rest.GetPendingMigrations().Any())
                    rest.Update();
                _logger.Info($"{_moduleName}: Migrations applied.");
            }
            PostMigration(migrations);
        }

        protected virtual void RunMigrations(List<string> migrations, AxDbMigrator db) => db.Update();

        /// <summary>Runs every data initializer the module registered, in one scope.</summary>
        protected virtual void PostMigration(IList<string> migrations)
        {
            using (_container.BeginScope())
            {
                var initializers = _container.ResolveAll<IDataInitializer>();
                try
                {
                    foreach (var initializer in initializers)
                        initializer.Initialize(migrations);
                }
                finally
                {
                    foreach (var initializer in initializers)
                        _container.Release(initializer);
                }
            }
        }

        /// <summary>Runs every startup initializer the module registered, in one scope.</summary>
        public virtual void InitializeOnStartup()
        {
            using (_container.BeginScope())
            {
                var initializers = _container.ResolveAll<IStartupInitializer>();
                try
                {
                    foreach (var initializer in initializers)
                        initializer.Initialize(false);
                }
                finally
                {
                    foreach (var initializer in initializers)
                        _container.Release(initializer);
                }
            }
        }
    }
}
