/*
 * Holds constant texts that say why report generation failed, such as missing or mismatched
 * parameters and exceeded time, memory or size limits.
 */
namespace Tallarel.nVisionDotNet.Domain.Reports;

public static class ReportGenerationErrorMessages
{
    public const string MissingParameters = "Missing parameters";

    public const string ParameterSchemaVersionMismatch = "Parameter schema version mismatch.";

    public const string InvalidParameters = "Report parameters could not be resolved.";

    public const string Timeout = "Report generation timed out.";

    public const string MemoryLimitExceeded = "Report generation exceeded the memory limit.";

    public const string SizeLimitExceeded = "Generated report exceeded the maximum allowed size.";
}
