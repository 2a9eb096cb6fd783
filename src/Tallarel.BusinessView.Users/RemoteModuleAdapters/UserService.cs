/*
 * Serves user lookups from the local user repository, using the remote module passed to the base
 * class only for the superadmin id. Reads return repository results unchanged, so queries stay
 * composable as IQueryable.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Users.Filters;
using Tallarel.BusinessView.Users.Ordering;
using Tallarel.Core.App.Service.Users;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.RemoteModuleAdapters
{
    internal class UserService : UserServiceBase, IUserService
    {
        private readonly ILocalUserRepository _localUserRepository;


        public UserService( IUserRemoteModule remote,
                            ILocalUserRepository localUserRepository )
            : base( remote )
        {
            _localUserRepository = localUserRepository;
        }


        public User Get( int id )
        {
            return _localUserRepository.Get( id );
        }


        /// <summary>
        /// The only member here that goes to the remote module, through the _remote field from the
        /// base class.
        /// </summary>
        public int GetSuperadminId()
        {
            return _remote.GetSuperadminId();
        }


        public IQueryable<User> GetUsers( IEnumerable<IFilter<User>> filters )
        {
            // Without an explicit order, users come back sorted by full name ascending, the
            // UserOrdering default.
            return _localUserRepository.Get( filters, new UserOrdering().AsOrder() );
        }


        public IQueryable<User> GetUsers( IEnumerable<IFilter<User>> filters, IOrder<User> ordering )
        {
            return _localUserRepository.Get( filters, ordering );
        }


        public IQueryable<User> GetUsers()
        {
            return _localUserRepository.GetAll();
        }


        public IQueryable<User> GetUsersByRole( UserRoleSt userRoleSt )
        {
            return _localUserRepository.GetByRole( userRoleSt );
        }


        /// <summary>
        /// Follows the Try pattern: the repository's boolean result and out value are passed
        /// straight through.
        /// </summary>
        public bool TryGetUser( int id, out User user )
        {
            return _localUserRepository.TryGet( id, out user );
        }
    }
}
