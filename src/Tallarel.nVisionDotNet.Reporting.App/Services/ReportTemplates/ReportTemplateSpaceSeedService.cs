/*
 * Renames predefined report template spaces that are already stored in the database to their
 * localized names, for the space codes listed in a seed. SeedNewNamesAsync turns the seed's codes
 * into predefined space definitions and loads the matching stored predefined spaces in a single
 * query. It then renames each one using the name from the predefined template service. All renames
 * are saved together through the "Reporting" keyed unit of work.
 */
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.Seeds;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.PredefinedReportTemplates;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;

public class ReportTemplateSpaceSeedService : IReportTemplateSpaceSeedService
{
    private readonly INVisionDbContext _dbContext;
    private readonly ILogger<ReportTemplateSpaceSeedService> _logger;
    private readonly IPredefinedReportTemplateService _predefinedReportTemplateService;
    private readonly IUnitOfWork _unitOfWork;

    public ReportTemplateSpaceSeedService(
        INVisionDbContext dbContext,
        ILogger<ReportTemplateSpaceSeedService> logger,
        IPredefinedReportTemplateService predefinedReportTemplateService,
        [FromKeyedServices("Reporting")] IUnitOfWork unitOfWork)
    {
        _dbContext = dbContext;
        _logger = logger;
        _predefinedReportTemplateService = predefinedReportTemplateService;
        _unitOfWork = unitOfWork;
    }

    public async Task SeedNewNamesAsync(PredefinedReportTemplateSpaceSeed seed, CancellationToken cancellationToken = default)
    {
        var predefinedReportTemplateSpaces = PredefinedReportTemplateSpace.GetByCodes(seed.Codes);
        var codes = predefinedReportTemplateSpaces.Select(x => x.Code)
            .Distinct();
            
        // Only rows flagged as predefined are loaded, so a user-created space that shares a code
        // is left untouched.
        var reportTemplateSpaces = await _dbContext.ReportTemplateSpaces
            .Where(x => codes.Contains(x.Code) && x.IsPredefined == true)
            .ToListAsync(cancellationToken);

        foreach (var predefined in predefinedReportTemplateSpaces)
        {
            try
            {
                // A code with no stored row is skipped rather than created; if several stored rows
                // share a code, only the first one found is renamed.
                var space = reportTemplateSpaces.FirstOrDefault(x => x.Code == predefined.Code);

                if (space is null)
                {
                    continue;
                }

                var localizedName = _predefinedReportTemplateService.GetLocalizedSpaceName(predefined);

                space.Rename(localizedName);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "An exception occurred while seeding new name for predefined report template space with code {Code}", predefined.Code);
            }
        }

        // Saving once after the loop persists every rename made so far, including those made
        // before a logged failure.
        await _unitOfWork.SaveChangesAsync(cancellationToken);
    }
}
