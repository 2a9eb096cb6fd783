/*
 * Loads a user by id from the local user context. When none matches it throws NotFoundException of
 * User, so callers never receive null.
 */
using System.Data.Entity;
using System.Threading.Tasks;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Helpdesk.DomainModel.Users;

// ReSharper disable once CheckNamespace
namespace Tallarel.HelpDesk.Domain.Interface.Users
{
    public static class LocalUserContextExtensions
    {
        public static async Task<User> GetUser(this ILocalUserContext context, int id)
        {
            var user = await context.Users.FirstOrDefaultAsync(a => a.Id == id);

            if (user == null)
                throw new NotFoundException<User>();

            return user;
        }
    }
}
