/*
 * When either basic productivity alert setting is switched off, this handler reads the three alert
 * settings and also switches the daily productivity alert off if neither basic alert is still on.
 * The unit of work is saved on any change to those two keys, whether the new value is true or
 * false, and every other key is ignored.
 */
using System.Linq;
using Tallarel.BusinessView.Settings;
using Tallarel.BusinessView.Settings.DomainEvents;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.BusinessView.Handlers.Settings
{
    public class DisableDailyReportsWhenAlertDisabled : IHandle<SettingsValueChanged>
    {
        private readonly ISettingsService _settingsService;
        private readonly IUnitOfWork _unitOfWork;

        public DisableDailyReportsWhenAlertDisabled(ISettingsService settingsService, IUnitOfWork unitOfWork)
        {
            _settingsService = settingsService;
            _unitOfWork = unitOfWork;
        }

        public void Handle(SettingsValueChanged domainEvent)
        {
            if (domainEvent.SettingsKey == SettingsKey.ProductivityAlertEnabled || domainEvent.SettingsKey == SettingsKey.UnProductiveAlertEnabled)
            {
                // NewValue is unboxed to bool here, so a value for these keys that is not a bool
                // throws instead of counting as false.
                if ((bool) domainEvent.NewValue == false)
                {
                    // Example: the workday alert is turned off while the weekend alert is already
                    // off and the daily alert is on. This reads false, false, true, so the daily
                    // alert is set to false.
                    var currentSettings = _settingsService.GetAll(new System.Collections.Generic.List<SettingsKey>()
                    {
                        SettingsKey.ProductivityAlertEnabled, SettingsKey.UnProductiveAlertEnabled, SettingsKey.DailyProductivityAlert
                    });
                    // First throws if GetAll returns no entry for a requested key, and each Value
                    // is also unboxed to bool.
                    var isBasicWorkdayAlertEnabled = (bool)currentSettings.First(s => s.Id == SettingsKey.ProductivityAlertEnabled).Value;
                    var isBasicWeekendAlertEnabled = (bool)currentSettings.First(s => s.Id == SettingsKey.UnProductiveAlertEnabled).Value;
                    var dailyReportAlertEnabled = (bool)currentSettings.First(s => s.Id == SettingsKey.DailyProductivityAlert).Value;
                    // The values are true when alerts are shown, so the advanced alert is turned
                    // off only when it is on and both basic alerts are off.
                    if (dailyReportAlertEnabled && !isBasicWorkdayAlertEnabled && !isBasicWeekendAlertEnabled)
                    {
                        _settingsService.Update(SettingsKey.DailyProductivityAlert, false);
                    }
                }
                _unitOfWork.SaveChanges();
            }
        }
    }
}
