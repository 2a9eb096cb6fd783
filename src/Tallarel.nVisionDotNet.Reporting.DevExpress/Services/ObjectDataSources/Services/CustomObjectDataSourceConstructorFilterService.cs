/*
 * Limits which constructors the object data source wizard offers: for types the wizard type
 * provider lists, only parameterless constructors remain, while any other type keeps all of its
 * constructors.
 */
using DevExpress.DataAccess.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ObjectDataSources.Services;

internal class CustomObjectDataSourceConstructorFilterService(IObjectDataSourceWizardTypeProvider wizardTypeProvider) : IObjectDataSourceConstructorFilterService
{
    private readonly IObjectDataSourceWizardTypeProvider _wizardTypeProvider = wizardTypeProvider;

    public IEnumerable<ConstructorInfo> Filter(Type dataSourceType, IEnumerable<ConstructorInfo> constructors)
    {
        return _wizardTypeProvider.GetAvailableTypes(null).Contains(dataSourceType)
            ? constructors.Where(x => !x.GetParameters().Any())
            : constructors;
    }
}
