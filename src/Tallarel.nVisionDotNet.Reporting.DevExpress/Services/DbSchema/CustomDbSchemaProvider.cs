/*
 * Wraps the standard DBSchemaProviderEx for the data source wizard. Tables and column loading pass
 * through unchanged, views are filtered by the modules configured in host settings, and no stored
 * procedures are offered.
 */
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Reporting;
using DevExpress.DataAccess.Sql;
using DevExpress.Xpo.DB;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.DbSchema;

internal class CustomDbSchemaProvider : IDBSchemaProviderEx
{
    private readonly DBSchemaProviderEx _dbSchemaProvider;
    private readonly HostSettings _hostSettings;

    public CustomDbSchemaProvider(DBSchemaProviderEx dbSchemaProvider, HostSettings hostSettings)
    {
        _dbSchemaProvider = dbSchemaProvider;
        _hostSettings = hostSettings;
    }

    public DBTable[] GetTables(SqlDataConnection connection, params string[] tableList)
    {
        return _dbSchemaProvider.GetTables(connection, tableList);
    }

    public DBTable[] GetViews(SqlDataConnection connection, params string[] viewList)
    {
        var views = _dbSchemaProvider.GetViews(connection, viewList);
        // The text "report." is removed from each view name before ReportView.HasAccess checks it
        // against the configured modules. Views that fail the check are left out.
        return views.Where(x =>
            ReportView.HasAccess(_hostSettings.NVisionModules, x.Name.Replace("report.", ""))).ToArray();
    }

    public DBStoredProcedure[] GetProcedures(SqlDataConnection connection, params string[] procedureList)
    {
        // Returns an empty array whatever the arguments, so the wizard lists no procedures.
        return Array.Empty<DBStoredProcedure>();
    }

    public void LoadColumns(SqlDataConnection connection, params DBTable[] tables)
    {
        _dbSchemaProvider.LoadColumns(connection, tables);
    }
}
