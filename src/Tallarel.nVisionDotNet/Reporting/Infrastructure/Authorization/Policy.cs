/*
 * Holds the policy names that AuthorizationOptionsExtensions registers both reporting policies
 * under.
 */
namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.Authorization;

public static class Policy
{
    public const string ReportAdmin = "ReportAdmin";

    public const string ReportOperator = "ReportOperator";
}
