namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ObjectDataSources.Common;

/// <summary>
/// Marks a class a report layout may use as its object data source: the container builds it, and
/// the layout calls one of its methods for the rows.
/// </summary>
public interface IObjectDataSourceRepository
{
}
