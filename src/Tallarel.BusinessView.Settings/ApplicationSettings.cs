/*
 * Plain mutable settings object that implements all three settings interfaces, so
 * ApplicationSettingsService can fill one instance and return it as whichever interface a caller
 * asks for.
 */
namespace Tallarel.BusinessView.Settings
{
    public class ApplicationSettings: 
        IProductivityAlertsSettings, 
        IDataRetentionSettings, 
        ICategoriesPattersVersionSettings
    {
        public System.Version CategoriesPatternsVersion { get; set; }
        public bool DailyProductivityAlert { get; set; }
        public bool DataRetentionEnabled { get; set; }
        public int DataRetentionPeriod { get; set; }
        public bool ProductivityAlertEnabled { get; set; }
        public int ProductivityAlertThreshold { get; set; }
        public bool UnProductiveAlertEnabled { get; set; }
        public int UnProductiveAlertThreshold { get; set; }
    }
}
