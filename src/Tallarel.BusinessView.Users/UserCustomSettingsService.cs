using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.Users
{
    /// <summary>
    /// Keeps the custom settings in the user's details row, created on first write; saving is left
    /// to the caller's unit of work.
    /// </summary>
    public class UserCustomSettingsService : IUserCustomSettingsService
    {
        private readonly ILocalUserRepository _localUserRepository;

        public UserCustomSettingsService(ILocalUserRepository localUserRepository)
        {
            _localUserRepository = localUserRepository;
        }

        /// <summary>
        /// An unknown user throws NotFoundException. A user without a details row gets null
        /// language and settings.
        /// </summary>
        public UserCustomSettings GetUserCustomSettings(int userId)
        {
            var details = GetUser(userId).UserDetails;

            return new UserCustomSettings
            {
                UserLanguage = details?.UserLanguage,
                Settings = details?.UserSettings
            };
        }

        public void SetUserCustomSettings(int userId, UserCustomSettings updateModel)
        {
            var user = GetUser(userId);

            // The details row is created on first write. Nothing is saved here, so the caller's
            // unit of work must commit.
            if (user.UserDetails == null)
            {
                user.UserDetails = new UserDetails { User = user };
            }

            user.UserDetails.UserLanguage = updateModel.UserLanguage;
            user.UserDetails.UserSettings = updateModel.Settings;
        }

        private User GetUser(int userId)
        {
            // SingleOrDefault throws if more than one user has the id.
            var user = _localUserRepository.GetAll().Include(u => u.UserDetails).SingleOrDefault(u => u.Id == userId);

            if (user == null)
            {
                throw new NotFoundException<User>(userId);
            }

            return user;
        }
    }
}
