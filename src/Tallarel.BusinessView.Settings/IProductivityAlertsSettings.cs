/*
 * Alert flags and thresholds. SettingsService checks threshold updates: productivity must be 1 to
 * 100, unproductive 0 to 120.
 */
namespace Tallarel.BusinessView.Settings
{
    public interface IProductivityAlertsSettings
    {
        bool DailyProductivityAlert { get; set; }
        bool ProductivityAlertEnabled { get; set; }
        int ProductivityAlertThreshold { get; set; }
        bool UnProductiveAlertEnabled { get; set; }
        int UnProductiveAlertThreshold { get; set; }
    }
}
