namespace Tallarel.nVisionDotNet.Reporting.Contracts.Reports;

public class ReportFileDto
{
    public required string FileName { get; init; }
    public required long? FileSizeBytes { get; init; }
}
