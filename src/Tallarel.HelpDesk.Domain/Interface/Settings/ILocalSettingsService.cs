/*
 * Async get and update of local settings by key. Get takes an optional factory for a default
 * value.
 */
using System;
using System.Threading.Tasks;
using Tallarel.HelpDesk.Domain.Model.Settings;

namespace Tallarel.HelpDesk.Domain.Interface.Settings
{
    public interface ILocalSettingsService
    {
        Task<object> Get(LocalSettingsKey key, Func<object> defaultValue = null);

        Task Update(LocalSettingsKey key, object value);
    }
}
