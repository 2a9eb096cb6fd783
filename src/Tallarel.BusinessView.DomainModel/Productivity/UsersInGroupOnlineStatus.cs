/*
 * Carries a single integer count of the users online.
 */
namespace Tallarel.BusinessView.DomainModel.Productivity
{
    public class UsersInGroupOnlineStatus
    {
        public int UsersOnline { get; set; }
    }
}
