/*
 * Contract for reading settings; SettingsService implements it with a cached fallback.
 */
namespace Tallarel.Helpdesk.Settings
{
    public interface ISettingsService
    {
        NVisionSettings Get();
    }
}
