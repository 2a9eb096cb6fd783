/*
 * Contract for reading and replacing the UserCustomSettings kept for a user id.
 */
namespace Tallarel.BusinessView.Users
{
    public interface IUserCustomSettingsService
    {
        UserCustomSettings GetUserCustomSettings(int userId);

        void SetUserCustomSettings(int userId, UserCustomSettings updateModel);
    }
}
