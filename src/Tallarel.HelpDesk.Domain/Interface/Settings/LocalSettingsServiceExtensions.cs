/*
 * Typed shortcuts over the local settings service. The generic Get passes default(T) as the
 * fallback factory and casts the returned object to T. Three helpers each fix one key:
 * installation date, anonymous ticket state and whistleblower identity.
 */
using System;
using System.Threading.Tasks;
using Tallarel.HelpDesk.Domain.Model.Settings;

namespace Tallarel.HelpDesk.Domain.Interface.Settings
{
    public static class LocalSettingsServiceExtensions
    {
        public static async Task<T> Get<T>(this ILocalSettingsService settingsService, LocalSettingsKey key)
        {
            // When the service returns the factory's value, default(T) comes back boxed and casts
            // back cleanly. A returned object of an incompatible type makes the cast throw
            // InvalidCastException.
            return (T)await settingsService.Get(key, () => default(T));
        }

        public static Task<DateTime> GetHelpdeskInstallationDate(this ILocalSettingsService settingsService)
        {
            return settingsService.Get<DateTime>(LocalSettingsKey.HelpdeskInstallationDate);
        }

        public static Task<AnonymousTicketStateEnum> GetAnonymousTicketState(this ILocalSettingsService settingsService)
        {
            return settingsService.Get<AnonymousTicketStateEnum>(LocalSettingsKey.AnonymousTicketMode);
        }

        public static Task<WhistleblowerIdentityEnum> GetWhistleblowerIdentity(this ILocalSettingsService settingsService)
        {
            return settingsService.Get<WhistleblowerIdentityEnum>(LocalSettingsKey.WhistleblowerIdentity);
        }
    }
}
