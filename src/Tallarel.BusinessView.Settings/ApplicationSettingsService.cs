/*
 * Builds a typed snapshot of stored settings and hands it out through narrow interfaces. Each
 * public getter calls GetSettings, which asks ISettingsService for eight keys in one GetAll call.
 * It then copies each deserialized value into a new ApplicationSettings, casting it through
 * GetSettingsEntry. Nothing is cached between calls, so every getter reads all eight entries again
 * and returns a separate object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.Settings
{
    public interface IApplicationSettingsService
    {
        ICategoriesPattersVersionSettings GetCategoriesPatternsVersionSettings();
        IDataRetentionSettings GetDataRetentionSettings();
        IProductivityAlertsSettings GetProductivityAlertSettings();
    }

    public class ApplicationSettingsService : IApplicationSettingsService
    {
        private readonly ISettingsService _settingsService;

        public ApplicationSettingsService(ISettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        public ICategoriesPattersVersionSettings GetCategoriesPatternsVersionSettings()
        {
            return GetSettings();
        }

        public IDataRetentionSettings GetDataRetentionSettings()
        {
            return GetSettings();
        }

        public IProductivityAlertsSettings GetProductivityAlertSettings()
        {
            return GetSettings();
        }

        private ApplicationSettings GetSettings()
        {
            // The requested list must include every key read below, because GetSettingsEntry only
            // searches these results. Note that DataRetentionTime fills DataRetentionPeriod.
            var entries = _settingsService.GetAll(new List<SettingsKey>
            {
                SettingsKey.DailyProductivityAlert,
                SettingsKey.UnProductiveAlertEnabled,
                SettingsKey.UnProductiveAlertThreshold,
                SettingsKey.ProductivityAlertThreshold,
                SettingsKey.DataRetentionTime,
                SettingsKey.DataRetentionEnabled,
                SettingsKey.ProductivityAlertEnabled,
                SettingsKey.CategoriesPatternVersion
            });

            return new ApplicationSettings()
            {
                DailyProductivityAlert = GetSettingsEntry<bool>(SettingsKey.DailyProductivityAlert, entries),
                DataRetentionEnabled = GetSettingsEntry<bool>(SettingsKey.DataRetentionEnabled, entries),
                ProductivityAlertThreshold = GetSettingsEntry<int>(SettingsKey.ProductivityAlertThreshold, entries),
                UnProductiveAlertEnabled = GetSettingsEntry<bool>(SettingsKey.UnProductiveAlertEnabled, entries),
                ProductivityAlertEnabled = GetSettingsEntry<bool>(SettingsKey.ProductivityAlertEnabled, entries),
                UnProductiveAlertThreshold = GetSettingsEntry<int>(SettingsKey.UnProductiveAlertThreshold, entries),
                DataRetentionPeriod = GetSettingsEntry<int>(SettingsKey.DataRetentionTime, entries),
                CategoriesPatternsVersion = GetSettingsEntry<System.Version>(
                    SettingsKey.CategoriesPatternVersion,
                    entries)
            };
        }

        /// <summary>
        /// Picks the first entry whose Id matches the key. It requires that entry to exist, then
        /// unboxes its value to T.
        /// </summary>
        private T GetSettingsEntry<T>(SettingsKey key, IEnumerable<SettingsEntry> entries)
        {
            var entry = entries.FirstOrDefault(e => e.Id == key);
            Require.IsTrue<ArgumentNullException<SettingsEntry>>(
                entry != null, 
                () => new ArgumentNullException<SettingsEntry>("Missing settings key!"));

            // The cast works only when the deserialized value's runtime type is exactly T. For
            // example, an entry stored as System.Int32 can be read as int, but a boxed long read
            // as int throws InvalidCastException.
            return (T)entry.Value;
        }
    }

}
