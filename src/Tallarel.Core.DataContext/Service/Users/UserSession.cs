/*
 * Maps a session id to a user id by asking the database for one scalar through the raw SQL
 * context, with the session id bound as a parameter rather than placed in the query text.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading.Tasks;
using Npgsql;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Core.DataContext.Service.Users
{
    /// <summary>
    /// Finds the user of an nVision session through nVision's own get_session_user_id function.
    /// </summary>
    public class UserSession : IUserSession
    {
        private readonly IRawSqlContext _context;

        public UserSession(IRawSqlContext context)
        {
            _context = context;
        }

        public Task<int?> GetSessionUserId(string sessionId)
        {
            // A null session id is sent as an empty string so the parameter always has a value;
            // SingleOrDefaultAsync gives null when no row comes back.
            return _context.GetReader<int?>("select public.get_session_user_id(@session)",
                new List<NpgsqlParameter> { new NpgsqlParameter("session", sessionId ?? string.Empty) }).SingleOrDefaultAsync();
        }
    }
}
