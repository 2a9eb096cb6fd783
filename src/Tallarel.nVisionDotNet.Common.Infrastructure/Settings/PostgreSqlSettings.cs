/*
 * Groups the two PostgreSQL connection-setting sets, both of which are required.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Settings;

public sealed class PostgreSqlSettings
{
    public required PostgreSqlConnectionSettings NVisionDotNet { get; set; }

    public required PostgreSqlConnectionSettings NVisionReport { get; set; }
}
