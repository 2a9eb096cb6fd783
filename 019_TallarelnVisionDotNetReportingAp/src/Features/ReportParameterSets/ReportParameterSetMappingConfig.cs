using System.Collections.Immutable;
using Tallarel.nVisionDotNet.Domain.ReportParameterSets;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates.Parameters;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates.Parameters.Devices;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates.Parameters.Escc;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates.Parameters.Filters;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates.Parameters.Notifications;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates.Parameters.Prediction;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates.Parameters.Time;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates.Query;
using Tallarel.nVisionDotNet.Reporting.Contracts.Shared;
using Mapster;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets;

/// <summary>
/// Empty Mapster registration; it adds no mappings of its own, so any mapping for these types must
/// be set up elsewhere.
/// </summary>
public class ReportParameterSetMappingConfig : IRegister
{
}
