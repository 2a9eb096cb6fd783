/*
 * Runs the schema migrations for the security dashboard database on top of the shared migration
 * base class. CreateInitialDatabaseSchema logs a message, then asks GetDbMigrator for a new
 * migrator, whose Update applies the pending migrations. PostMigration wraps the base
 * post-migration step in start and finish log entries.
 */
using System.Collections.Generic;
using System.Data.Entity;
using Tallarel.Core.DataContext;
using Tallarel.Core.DataContext.Configuration;
using Tallarel.nVision.Web.DomainCore.CultureContext;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.SecurityDashboard.DataContext.Migrations;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model;
using Castle.Windsor;

namespace Tallarel.SecurityDashboard.DataContext
{
    public class MigrationService : MigrationServiceBase
    {

        /// <summary>
        /// The schema handed to the base class comes from the injected configuration's
        /// DefaultSchema.
        /// </summary>
        public MigrationService(ILoggerFactory loggerFactory, IWindsorContainer container, IRdbmsConfig rdbmsConfig)
            : base(loggerFactory, rdbmsConfig, rdbmsConfig.DefaultSchema, container)
        { }

        /// <summary>
        /// Builds the migrator and applies all pending migrations to create the schema.
        /// </summary>
        public override void CreateInitialDatabaseSchema()
        {
            _logger.Info(_moduleName + ": Running initial migrations...");
            GetDbMigrator().Update();
        }

        protected override AxDbMigrator GetDbMigrator()
        {
            // Each call builds a new migrator over a new context opened with the System connection
            // origin and a null culture context.
            return new AxDbMigrator(new Configuration(_rdbmsConfig), new RdbmsDataContext(null, _rdbmsConfig, ConnectionOriginType.System));
        }

		protected override void PostMigration(IList<string> migrations)
		{
			_logger.Info("Seeding AdminCenter database with default initial values");
			// The base work runs between the two log lines, so the completion message is written
			// only if it returns without throwing.
			base.PostMigration(migrations);
			_logger.Info("Seeding AdminCenter database with default initial values completed.");
		}
    }
}
