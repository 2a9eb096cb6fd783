namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.LegacyTransformation.Context;

/// <summary>
/// Chooses the startup path by whether the legacy schema already exists.
/// </summary>
public enum LegacySchemaState
{
    /// <summary>
    /// Indicates that the classic 'Añlyse' schema exists and 'dotnet' schema hasn't been created yet.
    /// <para>
    /// This is a new deployment scenario of the application including database migration from .NET Framework-based application.
    /// </para>
    /// </summary>
    SchemaExists,

    /// <summary>
    /// Indicates that the classic 'Añlyse' schema does not exist.
    /// <para>
    /// This is a scenario where a new application data schema is created for a brand new deployment of the application.
    /// </para>
    /// </summary>
    SchemaMissing,
}
