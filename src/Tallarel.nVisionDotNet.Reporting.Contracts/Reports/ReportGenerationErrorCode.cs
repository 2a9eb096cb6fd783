/*
 * Lists why report generation can fail; UnexpectedError is the zero default.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.Reports;

public enum ReportGenerationErrorCode
{
    UnexpectedError,
    Timeout,
    MemoryLimitExceeded
}
