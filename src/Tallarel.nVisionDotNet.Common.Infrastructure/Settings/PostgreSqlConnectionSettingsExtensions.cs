/*
 * Holds PostgreSQL connection-string keywords as a dictionary and turns them into a connection
 * string through Npgsql's builder, which rejects unknown keywords.
 */
using Npgsql;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Settings;

public sealed class PostgreSqlConnectionSettings : Dictionary<string, string>
{
    public PostgreSqlConnectionSettings()
    {
    }

    public PostgreSqlConnectionSettings(IDictionary<string, string> dictionary) : base(dictionary)
    {
    }

    /// <summary>
    /// Copies the entries into a new dictionary, so adding or removing keys on the clone leaves the
    /// original unchanged.
    /// </summary>
    public PostgreSqlConnectionSettings Clone()
    {
        return new PostgreSqlConnectionSettings(this);
    }
}

public static class PostgreSqlConnectionSettingsExtensions
{
    public static string BuildConnectionString(this PostgreSqlConnectionSettings settings)
    {
        // Null or empty settings throw ArgumentException instead of producing an empty connection
        // string.
        if (settings == null || settings.Count == 0)
        {
            throw new ArgumentException("Connection settings cannot be null or empty.", nameof(settings));
        }

        var builder = new NpgsqlConnectionStringBuilder();

        foreach (var kvp in settings)
        {
            builder[kvp.Key] = kvp.Value;
        }

        return builder.ConnectionString;
    }
}
