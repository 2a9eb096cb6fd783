/*
 * Fetches the bytes of a user thumbnail asynchronously, given its hash string.
 */
using System.Threading.Tasks;

namespace Tallarel.Core.Domain.Interface.Users;

public interface IUserThumbnail
{
    Task<byte[]> GetUserThumbnailAsync(string thumbnailHash);
}
