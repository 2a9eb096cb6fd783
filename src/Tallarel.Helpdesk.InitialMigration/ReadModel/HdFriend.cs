/*
 * Pairs a legacy user id with the id of a friend user.
 */
namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public class HdFriend
    {
        public int FriendHdUserId { get; set; }
        public int HdUserId { get; set; }
    }
}
