/*
 * Scans the assembly that declares IObjectDataSourceRepository for every non-abstract class
 * assignable to it; these are the types offered as object data sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ObjectDataSources.Common;

internal static class ObjectDataSourceHelper
{
    public static IEnumerable<Type> GetRepositoryTypes()
    {
        var repoType = typeof(IObjectDataSourceRepository);
        var types = repoType.Assembly.GetTypes();

        return types.Where(p => repoType.IsAssignableFrom(p) && p is { IsClass: true, IsAbstract: false });
    }
}
