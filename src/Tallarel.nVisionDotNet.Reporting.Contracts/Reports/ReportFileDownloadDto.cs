namespace Tallarel.nVisionDotNet.Reporting.Contracts.Reports;

public class ReportFileDownloadDto
{
    public required byte[] Data { get; init; }
    public required string FileName { get; init; }
    public required string ContentType { get; init; }
}
