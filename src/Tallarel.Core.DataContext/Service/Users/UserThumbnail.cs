using System.Collections.Generic;
using System.Data.Entity;
using System.Threading.Tasks;
using Npgsql;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Core.DataContext.Service.Users
{
    /// <summary>
    /// Reads a user's thumbnail photo by its hash from nVision's view_hd_ThumbnailPhoto; null when
    /// no photo has that hash.
    /// </summary>
    public class UserThumbnail : IUserThumbnail
    {
        private readonly IRawSqlContext _context;

        public UserThumbnail(IRawSqlContext context)
        {
            _context = context;
        }

        public Task<byte[]> GetUserThumbnailAsync(string thumbnailHash)
        {
            return _context.GetReader<byte[]>("select thumbnailphoto from view_hd_ThumbnailPhoto where thumbnailhash = @hash",
                new List<NpgsqlParameter> { new NpgsqlParameter("hash", thumbnailHash ?? string.Empty) }).SingleOrDefaultAsync();
        }
    }
}
