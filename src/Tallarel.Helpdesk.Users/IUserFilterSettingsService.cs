/*
 * Per-user contract for reading a filter settings value and replacing it as a single string.
 */
namespace Tallarel.Helpdesk.Users
{
    public interface IUserFilterSettingsService
    {      
        string Get(int userId);
        void Update(int userId, string newValue);
    }
}
