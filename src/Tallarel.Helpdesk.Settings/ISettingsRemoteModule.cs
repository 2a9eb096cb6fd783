/*
 * Contract that SettingsService calls first to fetch fresh settings before caching them.
 */
namespace Tallarel.Helpdesk.Settings
{
    public interface ISettingsRemoteModule
    {
        NVisionSettings Get();
    }
}
