/*
 * Runs this module's database migrations through its base class, which receives the logger
 * factory, the config, the config's default schema and the container. It gives the base a migrator
 * built from the migration configuration and a context opened with the Migration connection
 * origin. After migrating, it only logs that no post-update work is needed.
 */
using System.Collections.Generic;

using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.DataContext;
using Tallarel.Interoperability.DataContext.Migrations;
using Tallarel.nVision.Web.DomainCore.Logging;
using Castle.Windsor;
using Tallarel.Interoperability.DomainModel;
using Tallarel.Interoperability.Domain;
using Tallarel.Core.Infra.EventBus.Configuration;

namespace Tallarel.Interoperability.DataContext
{
    public class MigrationService : MigrationServiceBase
    {
        /// <summary>
        /// Static and reassigned in every constructor call, so it holds the config of whichever
        /// instance was built last.
        /// </summary>
        public static IRdbmsConfig DbConfig;

        public MigrationService(ILoggerFactory loggerFactory, IWindsorContainer container, IRdbmsConfig rdbmsConfig)
            : base(loggerFactory, rdbmsConfig, rdbmsConfig.DefaultSchema, container)
        {
            DbConfig = rdbmsConfig;
        }

        public override void CreateInitialDatabaseSchema()
        {
        }

        protected override AxDbMigrator GetDbMigrator()
        {
            // _rdbmsConfig is inherited from the base class.
            return new AxDbMigrator(new Migrations.Configuration(_rdbmsConfig),
                new RdbmsDataContext(_rdbmsConfig, ConnectionOriginType.Migration));
        }

        /// <summary>
        /// The list of applied migrations is not read; the three log lines only mark start, nothing
        /// done, and completion.
        /// </summary>
        protected override void PostMigration(IList<string> migrations)
        {
            _logger.Info(_moduleName + ": Post update actions... ");
            _logger.Info(_moduleName + ": Nothing to do ...");
            _logger.Info(_moduleName + ": Post update actions... Done.");
        }
    }
}
