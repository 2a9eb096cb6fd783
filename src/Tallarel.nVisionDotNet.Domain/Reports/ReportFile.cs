/*
 * Holds a generated report's bytes with file name, size and creation time; only code in the same
 * assembly can build one, and the size is taken from the array length.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using MassTransit;

namespace Tallarel.nVisionDotNet.Domain.Reports;

public class ReportFile : Entity<Guid>
{
	public string FileName { get; private set; } = null!;
	public long FileSizeBytes { get; private set; }
	public byte[] Data { get; private set; } = null!;
	public DateTime CreatedDate { get; private set; }

	private ReportFile() { }

	internal ReportFile(byte[] data, string fileName, DateTime now)
	{
		Id = NewId.NextGuid();
		Data = data;
		FileSizeBytes = data.Length;
		FileName = fileName;
		CreatedDate = now;
	}
}
