/*
 * Lists all settings belonging to the calling user, sorted by key and projected into DTOs.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Queries;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Queries.GetMyUserSettings;

internal sealed class GetMyUserSettingsQueryHandler(
    IInteroperabilityDbContext dbContext,
    CallContext callContext)
    : IQueryHandler<GetMyUserSettingsQuery, IReadOnlyList<UserSettingDto>>
{
    public async Task<IReadOnlyList<UserSettingDto>> Handle(
        GetMyUserSettingsQuery request,
        CancellationToken cancellationToken)
    {
        // The caller's id from the call context is the only filter, so the request object's
        // contents do not affect the result.
        var userId = callContext.GetUserId();

        return await dbContext.UserSettings
            .AsNoTracking()
            .Where(x => x.UserId == userId)
            .OrderBy(x => x.Key)
            .Select(x => new UserSettingDto
            {
                Key = x.Key,
                Value = x.Value
            })
            .ToListAsync(cancellationToken);
    }
}
