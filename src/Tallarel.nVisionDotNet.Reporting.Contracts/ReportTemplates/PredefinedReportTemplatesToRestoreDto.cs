/*
 * Immutable data for restoring one predefined report template, keeping its predefined Name beside
 * its CurrentName. Every property is required, so object initializers must set each one.
 */
using Tallarel.nVisionDotNet.Common.Domain.License;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

public class PredefinedReportTemplatesToRestoreDto
{
	public required Guid Id { get; init; }
	public required string Url { get; init; }
	public required string Name { get; init; }
	public required string CurrentName { get; init; }
	public required string Description { get; init; }
	public required Guid? FolderId { get; init; }
	public required bool SoftDeleted { get; init; }
	/// <summary>
	/// Required yet nullable: callers must assign it explicitly, even if only to null.
	/// </summary>
	public required NVisionModules? Module { get; init; }
}
