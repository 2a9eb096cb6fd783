/*
 * Removes one setting of the calling user, identified by key. The user id comes from the call
 * context rather than the command, so the lookup only matches the caller's own settings.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Commands.DeleteMyUserSetting
{
    public sealed class DeleteMyUserSettingCommandHandler : ICommandHandler<DeleteMyUserSettingCommand>
    {
        private IInteroperabilityDbContext _dbContext;
        private CallContext _callContext;

        public DeleteMyUserSettingCommandHandler(
            IInteroperabilityDbContext dbContext,
            CallContext callContext)
        {
            _dbContext = dbContext;
            _callContext = callContext;
        }

        public async Task Handle(DeleteMyUserSettingCommand request, CancellationToken cancellationToken)
        {
            var calledUserId = _callContext.GetUserId();

            // FirstOrDefaultAsync takes the first row matching both user and key; if duplicates
            // existed, only that one would be removed.
            var settingToDelete = await _dbContext.UserSettings
                .FirstOrDefaultAsync(x => x.UserId == calledUserId && x.Key == request.Key, cancellationToken);

            // A missing setting is not an error, and the command completes without changes.
            if (settingToDelete == null)
            {
                return;
            }

            // Remove marks the entity as Deleted in EF Core's change tracker; the row is deleted
            // only when the context's changes are saved.
            _dbContext.UserSettings.Remove(settingToDelete);
        }
    }
}
