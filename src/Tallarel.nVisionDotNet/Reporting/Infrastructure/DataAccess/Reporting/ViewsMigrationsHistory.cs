/*
 * Holds one applied view version together with the UTC time its record was created; both values
 * are set only in the constructor.
 */
namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Reporting;

public class ViewsMigrationsHistory
    {
        public DateTime Version { get; private set; }
        public DateTime MigrationDate { get; private set; }

        public ViewsMigrationsHistory(DateTime version)
        {
            Version = version;
            MigrationDate = DateTime.UtcNow;
        }
    }
