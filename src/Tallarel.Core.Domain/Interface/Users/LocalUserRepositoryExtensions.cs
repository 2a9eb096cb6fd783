/*
 * Returns the email of the user whose UserName equals "Administrator". It returns an empty string
 * when there is no such user or the email is null, and SingleOrDefault throws on two matches.
 */
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.nVision.Web.DomainCore.Repository;
using System.Linq;

namespace Tallarel.Core.Domain.Interface.Users {
    public static class LocalUserRepositoryExtensions {
        private const string AdministratorName = "Administrator";

        public static string GetAdministratorEmail<TUser>(this IReadingAllRepository<int, TUser> repo)
            where TUser : CoreUser
            => repo.GetAll().SingleOrDefault(x => x.UserName == AdministratorName)?.Email ?? string.Empty;
    }
}
