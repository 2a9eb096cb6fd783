/*
 * Contract comparing the visibility settings of two users, given by integer user ids.
 */
namespace Tallarel.Helpdesk.TicketVisibilityConditions
{
    public interface IUserTicketVisibilitySettingsCompareService
    {
        bool AreEqualOrHigher(int user1Id, int user2Id);
    }
}
