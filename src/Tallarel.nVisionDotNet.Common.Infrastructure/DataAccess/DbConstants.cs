namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess;

/// <summary>
/// Provides shared database schema and migration-related constants used in migration code and other places.
/// </summary>
public static class DbConstants
{
    /// <summary>
    /// Gets the name of the public schema.
    /// </summary>
    public const string PublicSchema = "public";

    /// <summary>
    /// Gets the name of the interoperability schema.
    /// </summary>
    public const string InteroperabilitySchema = "interoperability";

    /// <summary>
    /// Gets the name of the chat schema.
    /// </summary>
    public const string ChatSchema = "chat";

    /// <summary>
    /// Gets the name of the file storage schema.
    /// </summary>
    public const string FileStorageSchema = "filestorage";

    /// <summary>
    /// Gets the name of the reporting schema.
    /// </summary>
    public const string ReportingSchema = "dotnet";

    /// <summary>
    /// Gets the name of the fixed asset schema.
    /// </summary>
    public const string FixedAssetSchema = "fixedasset";

    /// <summary>
    /// Gets the name of the script schema.
    /// </summary>
    public const string ScriptSchema = "script";
    
    /// <summary>
    /// Gets the name of the scheduling schema.
    /// </summary>
    public const string SchedulingSchema = "scheduling";
    
    /// <summary>
    /// Gets the name of the helpdesk schema.
    /// </summary>
    public const string HelpdeskSchema = "helpdesk";
    
    /// <summary>
    /// Gets the name of the Admin Center schema.
    /// </summary>
    public const string AdminCenterSchema = "securitydashboard";
    
    /// <summary>
    /// Gets the name of the SmartTime schema.
    /// </summary>
    public const string SmartTimeSchema = "businessview";

    /// <summary>
    /// Gets the EF migration name (without file extension) before some newer migrations 
    /// to keep generated code file minimal.
    /// </summary>
    public const string LastRelevantNVisionWebMigrationName = "202504101158470_FileUploadDate";
}
