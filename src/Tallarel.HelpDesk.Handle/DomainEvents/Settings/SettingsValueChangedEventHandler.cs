using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.HelpDesk.Domain.DomainEvents.Settings;

namespace Tallarel.HelpDesk.Handle.DomainEvents.Settings
{
    /// <summary>
    /// After a Helpdesk setting changed (LocalSettingsService.Update), the cached nVision settings,
    /// which the settings the service hands out are built from, are read anew on the next request.
    /// </summary>
    public class SettingsValueChangedEventHandler : IHandle<SettingsValueChanged>
    {
        private readonly INVisionSettingsService _nVisionSettingsService;

        public SettingsValueChangedEventHandler(INVisionSettingsService nVisionSettingsService)
        {
            _nVisionSettingsService = nVisionSettingsService;
        }

        public void Handle(SettingsValueChanged domainEvent)
        {
            _nVisionSettingsService.ClearCache();
        }
    }
}
