/*
 * Gives the object data source wizard the repository classes found by ObjectDataSourceHelper; the
 * context argument is ignored, so every caller receives the same set.
 */
using Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ObjectDataSources.Common;
using DevExpress.DataAccess.Web;
using System;
using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ObjectDataSources.Services;

internal class CustomObjectDataSourceWizardTypeProvider : IObjectDataSourceWizardTypeProvider
{
    public IEnumerable<Type> GetAvailableTypes(string context)
    {
        return ObjectDataSourceHelper.GetRepositoryTypes();
    }
}
