/*
 * Replaces object data sources that hold only a Type with an instance of that type taken from the
 * dependency injection container, so reports bind to live objects instead of types.
 */
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ObjectDataSources.Services;

internal class ObjectDataSourceInjector(IServiceProvider serviceProvider) : IObjectDataSourceInjector
{
    private readonly IServiceProvider _serviceProvider = serviceProvider;

    public void Process(XtraReport report)
    {
        if (report.DataSource is not ObjectDataSource)
        {
            return;
        }

        foreach (var objectDataSource in global::DevExpress.XtraReports.DataSourceManager.GetDataSources<ObjectDataSource>(report, true))
        {
            if (objectDataSource.DataSource is not Type type)
            {
                continue;
            }

            // GetRequiredService throws if the type is not registered, so every type stored this
            // way must be registered in the container.
            objectDataSource.DataSource = _serviceProvider.GetRequiredService(type);
        }
    }
}
