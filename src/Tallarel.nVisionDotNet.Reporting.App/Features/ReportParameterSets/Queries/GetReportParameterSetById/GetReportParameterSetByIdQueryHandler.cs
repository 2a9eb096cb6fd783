/*
 * Loads one report parameter set by ID, together with its template, and maps it to a DTO. Report
 * admins can read any set, while other callers see only the sets they created. A set outside the
 * caller's scope raises the same not-found error as a missing one. The stored parameter JSON is
 * deserialized, and creator and updater details are fetched from the user repository.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.App;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Features.Users.Repositories;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Queries.GetReportParameterSetById;

public sealed class GetReportParameterSetByIdQueryHandler(
    INVisionDbContext dbContext,
    IUserRepository userRepository,
    CallContext callContext,
    ILogger<GetReportParameterSetByIdQueryHandler> logger)
    : IQueryHandler<GetReportParameterSetByIdQuery, ReportParameterSetDto>
{
    public async Task<ReportParameterSetDto> Handle(GetReportParameterSetByIdQuery request,
        CancellationToken cancellationToken)
    {
        // The template is included because the schema-version comparison below reads its version.
        var query = dbContext.ReportParameterSets
            .Include(x => x.Template)
            .AsQueryable();
        
        if (!callContext.HasRole(NVisionRoles.ReportAdmin))
            query = query.Where(x => x.CreatedBy == callContext.GetUserId());

        var set = await query.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken)
                  ?? throw new NotFoundException(request.Id, ErrorCode.ReportParameterSetNotFound,
                      $"Report parameter set with ID {request.Id} not found.");
        
        var parameters = set.ParametersJson.DeserializeParameter(logger, false);

        return new ReportParameterSetDto
        {
            Id = set.Id,
            Name = set.Name,
            Parameters = parameters,
            ParametersMismatch = set.ParametersSchemaVersion != set.Template.ParametersSchemaVersion,
            CreatedDate = set.CreatedDate,
            CreatedBy = set.CreatedBy is null ? null : await userRepository.GetByIdAsync<UserDto>(set.CreatedBy.Value, cancellationToken),
            UpdatedDate = set.UpdatedDate,
            UpdatedBy = set.UpdatedBy is null ? null : await userRepository.GetByIdAsync<UserDto>(set.UpdatedBy.Value, cancellationToken)
        };
    }
}
