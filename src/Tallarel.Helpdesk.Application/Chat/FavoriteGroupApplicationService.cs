/*
 * Adds and removes favourite contacts for the current user. Both paths look up the FavoriteContact
 * rows for the pair of current user and favourite user through one specification. Adding does
 * nothing when the pair already exists, and removing deletes every row found for the pair.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Helpdesk.Chat.Groups;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Application.Chat
{
    /// <summary>
    /// The current user's favourite chat contacts.
    /// </summary>
    public class FavoriteGroupApplicationService
    {
        private readonly IFavoriteContactRepository _favoriteContactRepository;
        private readonly IOriginContext _originContext;
        private readonly IUserService _userService;

        public FavoriteGroupApplicationService(IFavoriteContactRepository favoriteContactRepository, IUserService userService, IOriginContext originContext)
        {
            _favoriteContactRepository = favoriteContactRepository;
            _userService = userService;
            _originContext = originContext;
        }

        /// <summary>
        /// A user already among the favourites is not added twice.
        /// </summary>
        public void AddUserToFavorites(int favoriteUserId)
        {
            // The current user is loaded again through the user service, so that the new
            // FavoriteContact refers to a User entity.
            User currentUser = _userService.Get(_originContext.CurrentUser().Id);
            User favoriteUser = _userService.Get(favoriteUserId);
            // When no favourite user is found, Require.NotEmpty throws NotFoundException carrying
            // the id before anything is added.
            Require.NotEmpty(favoriteUser, () => new NotFoundException<User>(favoriteUserId));

            if (GetFavoriteContacts(currentUser.Id, favoriteUserId).Any())
                return;

            _favoriteContactRepository.Add(new FavoriteContact(currentUser, favoriteUser));
        }

        public void RemoveUserFromFavorites(int favoriteUserId)
        {
            var contacts = GetFavoriteContacts(_originContext.CurrentUser().Id, favoriteUserId).Select(x => x.Id).ToList();
            // Removing a pair that is not among the favourites throws NotFoundException. The ids
            // are collected into a list first, so the deletes do not run while the query is still
            // being enumerated.
            Require.IsTrue(contacts.Any(), () => new NotFoundException<FavoriteContact>());

            foreach (var id in contacts)
                _favoriteContactRepository.Delete(id);
        }

        private IQueryable<FavoriteContact> GetFavoriteContacts(int userId, int favoriteUserId)
        {
            return _favoriteContactRepository.Get(new FavoriteContactSpecification { UserId = userId, FavoriteUserId = favoriteUserId }.AsEnumerableFilters());
        }
    }
}
