/*
 * Sets whether a report parameter takes one value or several values.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;

public enum ReportParameterMode
{
    Single,
    Multi
}
