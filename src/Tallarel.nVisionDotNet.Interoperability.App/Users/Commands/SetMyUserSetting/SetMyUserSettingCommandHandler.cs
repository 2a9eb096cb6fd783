/*
 * Creates or updates one named setting for the user making the call. It looks up the row by the
 * caller's id and the requested key, adds a new entity when none exists, and otherwise changes the
 * value on the tracked one. The method persists nothing itself; the added or modified entity is
 * left pending in the context.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Commands.SetMyUserSetting;

public sealed class SetMyUserSettingCommandHandler(
    IInteroperabilityDbContext dbContext,
    CallContext callContext)
    : ICommandHandler<SetMyUserSettingCommand>
{
    public async Task Handle(SetMyUserSettingCommand request, CancellationToken cancellationToken)
    {
        // The user id comes from the call context, not from the request, so a caller can write
        // only their own settings.
        var userId = callContext.GetUserId();

        // The lookup is tracked (no AsNoTracking), so the context registers the later SetValue
        // call as a change.
        var userSetting = await dbContext.UserSettings
            .FirstOrDefaultAsync(
                x => x.UserId == userId && x.Key == request.Key,
                cancellationToken);

        if (userSetting is null)
        {
            dbContext.UserSettings.Add(new UserSetting(userId, request.Key, request.Value));
            return;
        }

        userSetting.SetValue(request.Value);
    }
}
