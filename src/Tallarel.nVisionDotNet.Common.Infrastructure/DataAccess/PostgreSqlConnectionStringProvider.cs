/*
 * Supplies the two PostgreSQL connection strings, one per settings section, building each from the
 * bound options on first read and caching it for every later read.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Settings;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess;

public class PostgreSqlConnectionStringProvider : IPostgreSqlConnectionStringProvider
{
    public string NVisionDotNetConnectionString
    {
        // The ??= builds the string only while the field is null; because the options Value is
        // captured in the constructor, later changes to the options are not picked up.
        get => _nVisionDotNetConnectionString ??= _settings.NVisionDotNet.BuildConnectionString();
    }

    public string NVisionReportConnectionString
    {
        get => _nVisionReportConnectionString ??= _settings.NVisionReport.BuildConnectionString();
    }
    
    public PostgreSqlConnectionStringProvider(IOptions<PostgreSqlSettings> postgreSqlSettings)
    {
        _settings = postgreSqlSettings.Value;
    }

    private readonly PostgreSqlSettings _settings;

    private string? _nVisionDotNetConnectionString;
    private string? _nVisionReportConnectionString;
}
