/*
 * Reads a thumbnail image's bytes from the view_hd_ThumbnailPhoto view by its hash, which the
 * interpolated SqlQuery sends as a parameter.
 */
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Interoperability.App;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Services;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.Services.Users;

internal sealed class UserThumbnail(IInteroperabilityDbContext dbContext) : IUserThumbnail
{
    public async Task<byte[]> GetUserThumbnailAsync(string thumbnailHash)
    {
        // Yields null when no row matches.
        return await dbContext.SqlQuery<byte[]?>($"SELECT thumbnailphoto as \"Value\" FROM view_hd_ThumbnailPhoto WHERE thumbnailhash = {thumbnailHash}").SingleOrDefaultAsync();
    }
}
