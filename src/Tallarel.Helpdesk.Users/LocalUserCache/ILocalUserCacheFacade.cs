/*
 * Declares ways to resync a locally cached user set, wholesale or per user id.
 */
namespace Tallarel.Helpdesk.Users.LocalUserCache
{
  public interface ILocalUserCacheFacade
  {
    void Refresh();
    void RefreshUser(int userId);
    void RemoveUser(int userId);
    void NotifyUserActivatedByAdmin(int userId);
  }
}
