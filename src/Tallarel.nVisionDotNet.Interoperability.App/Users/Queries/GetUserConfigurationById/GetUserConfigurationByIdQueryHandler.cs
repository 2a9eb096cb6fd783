/*
 * Reads one flag for a user by id and returns it inside a UserConfiguration, falling back to false
 * when no user has that id.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Queries;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Queries.GetUserConfigurationById;

internal sealed class GetUserConfigurationByIdQueryHandler(IInteroperabilityDbContext dbContext)
    : IQueryHandler<GetUserConfigurationByIdQuery, UserConfiguration>
{
    public async Task<UserConfiguration> Handle(
        GetUserConfigurationByIdQuery request,
        CancellationToken cancellationToken)
    {
        // The flag is wrapped in an anonymous object, so FirstOrDefaultAsync returns null for a
        // missing user instead of the bool default, and only that one column is selected.
        var allowDesktopPreview = await dbContext.Users
            .Where(x => x.Id == request.Id)
            .Select(x => new
            {
                x.AllowDesktopPreview
            })
            .FirstOrDefaultAsync(cancellationToken);

        // A missing user and a stored false both give false, and an unknown id does not throw.
        return new UserConfiguration
        {
            IsDesktopPreviewAllowed = allowDesktopPreview?.AllowDesktopPreview ?? false
        };
    }
}
