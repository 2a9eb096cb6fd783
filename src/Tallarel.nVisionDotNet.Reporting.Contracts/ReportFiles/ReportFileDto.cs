namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportFiles;

public class ReportFileDto
{
  public Guid Id { get; set; }
  public Guid ReportId { get; set; }
  public string FileName { get; set; }
  public string MimeType { get; set; }
  public long FileSizeBytes { get; set; }
  public string FileStorageKey { get; set; }
  public DateTime CreatedAt { get; set; }
  public string Description { get; set; }
  public string Status { get; set; }
}
