/*
 * Read-only property exposing the local settings rows as an Entity Framework IDbSet.
 */
using System.Data.Entity;
using Tallarel.HelpDesk.Domain.Model.Settings;

namespace Tallarel.HelpDesk.Domain.Interface.Settings
{
    public interface ILocalSettingsContext
    {
        IDbSet<LocalSetting> LocalSettings { get; }
    }
}
