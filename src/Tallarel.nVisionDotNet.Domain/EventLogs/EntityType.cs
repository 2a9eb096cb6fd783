/*
 * Kinds of entity that a logged reporting event can refer to.
 */
namespace Tallarel.nVisionDotNet.Domain.EventLogs;

public enum EntityType
{
	ReportTemplate,
	ReportTemplateFolder,
	ReportTemplateSpace,
	ReportParameterSet,
	ReportSchedule,
	Report
}
