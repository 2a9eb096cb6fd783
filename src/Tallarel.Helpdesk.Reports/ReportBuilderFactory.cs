/*
 * Picks the one injected report builder that declares the requested report type.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Reports;

namespace Tallarel.Helpdesk.Reports
{
    public class ReportBuilderFactory : IReportBuilderFactory
    {
        private readonly IEnumerable<IReportBuilder> _reportBuilders;

        public ReportBuilderFactory(IEnumerable<IReportBuilder> reportBuilders)
        {
            _reportBuilders = reportBuilders;
        }

        public IReportBuilder GetReportBuilder(ReportType reportType)
        {
            // Single throws when no builder, or more than one builder, declares this type, so each
            // report type needs exactly one registration.
            return _reportBuilders.Single(r => r.ReportType == reportType);
        }
    }
}
