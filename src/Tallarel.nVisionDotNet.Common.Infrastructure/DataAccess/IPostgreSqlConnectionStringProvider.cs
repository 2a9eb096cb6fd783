/*
 * Supplies the two PostgreSQL connection strings that data-access code reads through these
 * properties.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess;

public interface IPostgreSqlConnectionStringProvider
{
    public string NVisionDotNetConnectionString { get; }
    public string NVisionReportConnectionString { get; }
}
