/*
 * Configures the SQL data source wizard to keep custom SQL enabled and to check custom queries
 * with a new CustomSqlQueryValidator created on each read of the property.
 */
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Web;
using DevExpress.DataAccess.Wizard.Services;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.QueryValidator;

public class CustomSqlDataSourceWizardCustomizationService : ISqlDataSourceWizardCustomizationService
{
    public ICustomQueryValidator CustomQueryValidator
    {
        get
        {
            return new CustomSqlQueryValidator();
        }
    }

    public bool IsCustomSqlDisabled
    {
        get
        {
            return false;
        }
    }
}
