/*
 * Returns the calling user's setting for one key as a DTO, or null when that user has no setting
 * with that key.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Queries.GetMyUserSettingByKey;

internal sealed class GetMyUserSettingByKeyQueryHandler(
    IInteroperabilityDbContext dbContext,
    CallContext callContext)
    : IQueryHandler<GetMyUserSettingByKeyQuery, UserSettingDto?>
{
    public async Task<UserSettingDto?> Handle(
        GetMyUserSettingByKeyQuery request,
        CancellationToken cancellationToken)
    {
        // Filtering on the caller's id as well as the key means another user's row with the same
        // key is never returned.
        var userId = callContext.GetUserId();

        // The query is read-only, and projecting into UserSettingDto inside it means only the key
        // and value are selected.
        return await dbContext.UserSettings
            .AsNoTracking()
            .Where(x => x.UserId == userId && x.Key == request.Key)
            .Select(x => new UserSettingDto
            {
                Key = x.Key,
                Value = x.Value
            })
            .FirstOrDefaultAsync(cancellationToken);
    }
}
