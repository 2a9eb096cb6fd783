/*
 * Configures the shared legacy-schema initializer for the interoperability database context by
 * supplying three values: the schema name, the name of the last legacy migration and the name of
 * the first current migration; the class holds no other logic.
 */
using Tallarel.nVisionDotNet.Common.App.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.LegacyTransformation;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.DbContexts;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.Services
{
    public sealed class DatabaseInitializer(InteroperabilityDbContext dbContext, ApplicationContext context) : LegacySchemaInitializerBase<InteroperabilityDbContext>(dbContext, context)
    {
        private const string NVisionWebLastMigrationName = "202411051125116_AdditionalEmailAddresses";
        private const string NVisionNotNetInitialMigrationName = "20250505162618_NVisionWebInitial";

        /// <summary>
        /// The schema name matches the prefix used by the raw SQL in the other services of this
        /// module.
        /// </summary>
        protected override string DbSchema => "interoperability";

        protected override string LastLegacyMigrationName => NVisionWebLastMigrationName;

        protected override string FirstModernMigrationName => NVisionNotNetInitialMigrationName;
    }
}
