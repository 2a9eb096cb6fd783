/*
 * Removes one user from the recipients of a single message event by running a parameterized DELETE
 * on the MessageEventUsers table through the raw SQL context.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;
using Npgsql;

namespace Tallarel.Helpdesk.Chat.Rooms
{
    internal class GroupMessageRecipientsService : IGroupMessageRecipientsService
    {
        private readonly IRawSqlContext _rawSqlContext;

        public GroupMessageRecipientsService(IRawSqlContext rawSqlContext)
        {
            _rawSqlContext = rawSqlContext;
        }

        public bool RemoveUserFromMessageRecipients(System.Guid roomEventId, int userId)
        {
            // The result is true only when the count returned by the command is positive, for
            // example one deleted row. No matching pair gives false. Parameters are bound by their
            // @ names, so their order in the list does not matter.
            return _rawSqlContext.ExecuteSqlCommand(@"DELETE FROM helpdesk.""MessageEventUsers"" WHERE ""MessageEvent_Id""=@RoomEventId " +
                                                    @"AND ""User_Id""=@UserId",
                                                    new List<NpgsqlParameter>
            {
                new NpgsqlParameter
                {
                    DbType = DbType.Int32,
                    Value = userId,
                    ParameterName = "UserId",
                    IsNullable = true
                },
                 new NpgsqlParameter
                {
                    DbType = DbType.Guid,
                    Value = roomEventId,
                    ParameterName = "RoomEventId",
                    IsNullable = true
                }
            }.ToList()) > 0;
        }
    }
}
