/*
 * Identifies each stored setting row. Members take implicit values 0 to 8 in declaration order, so
 * inserting or reordering them changes their numbers.
 */
namespace Tallarel.BusinessView.Settings
{
    /// <summary>
    /// Stores all Settings used in app
    /// </summary>
    public enum SettingsKey
    {
        ProductivityAlertEnabled,
        ProductivityAlertThreshold,
        UnProductiveAlertEnabled,
        UnProductiveAlertThreshold,
        DailyProductivityAlert,
        DataRetentionTime,
        DataRetentionEnabled,
        CategoriesPatternVersion,
        ProductivitySuggestingEnabled
    }
}
