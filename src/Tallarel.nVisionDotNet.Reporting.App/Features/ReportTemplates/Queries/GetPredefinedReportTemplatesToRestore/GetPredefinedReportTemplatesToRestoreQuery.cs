using System.Collections.Generic;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetPredefinedReportTemplatesToRestore;

/// <summary>
/// Represents the query to get collection of predefined report templates that could be restored.
/// </summary>
public record GetPredefinedReportTemplatesToRestoreQuery : IQuery<IReadOnlyCollection<PredefinedReportTemplatesToRestoreDto>>;
