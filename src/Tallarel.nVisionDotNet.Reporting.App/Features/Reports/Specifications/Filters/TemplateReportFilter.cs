/*
 * Restricts reports to those built from one template, matching TemplateId exactly against the id
 * captured at construction.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;

using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

public sealed class TemplateReportFilter : IFilter<Report>
{
    private Guid _templateId;

    public TemplateReportFilter(Guid templateId) { _templateId = templateId; }

    public Expression<Func<Report, bool>> Filter => r => r.TemplateId == _templateId;
}
