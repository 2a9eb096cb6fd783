using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Services;

/// <summary>
/// Service for working with user thumbnails.
/// </summary>
public interface IUserThumbnail
{
    /// <summary>
    /// Gets the thumbnail of the user.
    /// </summary>
    /// <param name="thumbnailHash">The thumbnail hash of the user.</param>
    /// <returns>The thumbnail image data.</returns>
    Task<byte[]> GetUserThumbnailAsync(string thumbnailHash);
}
