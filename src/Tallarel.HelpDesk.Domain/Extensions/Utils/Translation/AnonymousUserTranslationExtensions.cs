/*
 * Builds a new User object with id -1. Its full name and user name come from two translation keys,
 * awaited one after the other through the provider's translation service. A fresh instance is
 * created on every call and is not loaded from storage.
 */
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Helpdesk.DomainModel.Users;
using System.Threading.Tasks;

namespace Tallarel.HelpDesk.Domain.Extensions.Utils.Translation
{
    public static class AnonymousUserTranslationExtensions
    {
        public static async Task<User> AnonymousUser(this ITranslationServiceProvider translationServiceProvider)
        {
            var translationService = translationServiceProvider.GetTranslationService();

            var anonymousUser = new User()
            {
                Id = -1,
                FullName = await translationService.GetTranslation("General.AnonymousUser.FullName"),
                UserName = await translationService.GetTranslation("General.AnonymousUser.UserName")
            };

            return anonymousUser;
        }
    }
}
