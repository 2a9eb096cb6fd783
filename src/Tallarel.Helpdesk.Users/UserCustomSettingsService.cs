/*
 * Reads and writes a user's custom settings string held in UserDetails, loading the user through
 * IUserService.Get. Get returns null when the user has no details object, and Update creates an
 * empty one first, then stores the value.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Users
{
    internal class UserCustomSettingsService : IUserCustomSettingsService
    {
        private readonly IUserService _userService;

        public UserCustomSettingsService(IUserService userService)
        {
            _userService = userService;
        }

        public string Get(int userId)
        {
            var user = _userService.Get(userId);
            return user.UserDetails?.CustomSettings;
        }

        public void Update(int userId, string newValue)
        {
            var user = _userService.Get(userId);

            if (user.UserDetails == null)
            {
                user.UserDetails = new UserDetails();
            }

            user.UserDetails.CustomSettings = newValue;
        }
    }
}
