/*
 * Returns a user's membership periods in one room, looked up by room id and user id.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Chat.Rooms
{
    public interface IUserRoomPeriodsProvider
    {
        IEnumerable<ChatUserMemberPeriod> GetInclusivePeriods(Guid roomId, int userId);
    }
}
