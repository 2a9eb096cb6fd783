/*
 * Runs database migrations for the BusinessView data context through a shared migration base
 * class. The base receives the logger factory, the database configuration, that configuration's
 * default schema and the Windsor container. GetDbMigrator pairs the migrations Configuration with
 * a data context, and PostMigration wraps the base post-migration step in log messages.
 */
using Tallarel.BusinessView.DataContext.Migrations;
using Tallarel.Core.DataContext;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.DomainCore.Logging;
using Castle.Windsor;
using System.Collections.Generic;

namespace Tallarel.BusinessView.DataContext
{
    public class MigrationService: MigrationServiceBase
    {
        public MigrationService(ILoggerFactory loggerFactory, IWindsorContainer container, IRdbmsConfig rdbmsConfig) : base(loggerFactory, rdbmsConfig, rdbmsConfig.DefaultSchema, container)
        {
        }

        public override void CreateInitialDatabaseSchema()
        {
            _logger.Info(_moduleName + ": Running initial migrations...");
            GetDbMigrator();
        }

        protected override AxDbMigrator GetDbMigrator()
        {
            // The migrator gets its own new context, opened with the Migration connection origin.
            return new AxDbMigrator(new Configuration(_rdbmsConfig), new RdbmsDataContext(_rdbmsConfig, ConnectionOriginType.Migration));
        }

        protected override void PostMigration(IList<string> migrations)
        {
            _logger.Info("Seeding BusinessView database with default initial values");
            base.PostMigration(migrations);
            _logger.Info("Seeding BusinessView database with default initial values");
        }
    }
}
