/*
 * Per-user contract for reading a settings value and replacing it as a single string.
 */
namespace Tallarel.Helpdesk.Users
{
    public interface IUserCustomSettingsService
    {      
        string Get(int userId);
        void Update(int userId, string newValue);
    }
}
