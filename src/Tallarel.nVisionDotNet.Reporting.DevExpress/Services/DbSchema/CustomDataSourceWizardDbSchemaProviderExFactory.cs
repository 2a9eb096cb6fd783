/*
 * Creates schema providers for the data source wizard. Each one wraps a fresh DBSchemaProviderEx
 * in CustomDbSchemaProvider, together with host settings read once from options when the factory
 * is constructed.
 */
using Tallarel.nVisionDotNet.Common.App.Settings;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Web;
using DevExpress.Xpo.DB;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.DbSchema;

internal class CustomDataSourceWizardDbSchemaProviderExFactory : IDataSourceWizardDBSchemaProviderExFactory
{
    private readonly HostSettings _hostSettings;

    public CustomDataSourceWizardDbSchemaProviderExFactory(IOptions<HostSettings> hostSettings)
    {
        _hostSettings = hostSettings.Value;
    }

    public IDBSchemaProviderEx Create()
    {
        return new CustomDbSchemaProvider(new DBSchemaProviderEx(), _hostSettings);
    }
}
