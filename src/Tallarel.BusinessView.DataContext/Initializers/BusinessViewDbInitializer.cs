/*
 * Seeds default application settings through the scoped RdbmsDataContext. An empty Settings table
 * receives a full default set. A populated table only receives the productivity-suggestion key if
 * that key is absent. All added rows are committed with one SaveChanges call.
 */
using System.Collections.Generic;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.BusinessView.Settings;
using System.Linq;

namespace Tallarel.BusinessView.DataContext.Initializers
{
    public class BusinessViewDbInitializer : IDataInitializer
    {
        private readonly RdbmsDataContext _dataContext;

        public BusinessViewDbInitializer(RdbmsDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        /// <summary>
        /// The migrations list is accepted to satisfy IDataInitializer. This method reads only the
        /// Settings table.
        /// </summary>
        public void Initialize(IList<string> migrations)
        {
            InitializeSettings();

            // A single SaveChanges commits every settings row added in InitializeSettings
            // together.
            _dataContext.SaveChanges();
        }

        private void InitializeSettings()
        {
            // The full default set is written only when no settings exist, so defaults never
            // overwrite values already stored.
            if (!_dataContext.Settings.Any())
            {
                _dataContext.Settings.Add(Settings.Settings.GetSettingsEntry(SettingsKey.ProductivityAlertEnabled, "true", false, typeof(bool)));
                _dataContext.Settings.Add(Settings.Settings.GetSettingsEntry(SettingsKey.ProductivityAlertThreshold, "40", false, typeof(int)));
                _dataContext.Settings.Add(Settings.Settings.GetSettingsEntry(SettingsKey.UnProductiveAlertEnabled, "true", false, typeof(bool)));
                _dataContext.Settings.Add(Settings.Settings.GetSettingsEntry(SettingsKey.UnProductiveAlertThreshold, "60", false, typeof(int)));
                _dataContext.Settings.Add(Settings.Settings.GetSettingsEntry(SettingsKey.DailyProductivityAlert, "false", false, typeof(bool)));
                _dataContext.Settings.Add(Settings.Settings.GetSettingsEntry(SettingsKey.DataRetentionTime, "365", false, typeof(int)));
                _dataContext.Settings.Add(Settings.Settings.GetSettingsEntry(SettingsKey.DataRetentionEnabled, "true", false, typeof(bool)));
                // The version default is passed as a quoted string and typed as System.Version.
                _dataContext.Settings.Add(Settings.Settings.GetSettingsEntry(SettingsKey.CategoriesPatternVersion, "'0.0.0.0'", false, typeof(System.Version)));
                _dataContext.Settings.Add(Settings.Settings.GetSettingsEntry(SettingsKey.ProductivitySuggestingEnabled, "true", false, typeof(bool)));
            }
            else
            {
                // An existing database that lacks ProductivitySuggestingEnabled gets it as
                // "false". A fresh database gets "true" from the branch above, so upgraded
                // installs keep suggestions off until someone enables them.
                if (!_dataContext.Settings.Any(s => s.Id == SettingsKey.ProductivitySuggestingEnabled))
                {
                    _dataContext.Settings.Add(Settings.Settings.GetSettingsEntry(SettingsKey.ProductivitySuggestingEnabled, "false", false, typeof(bool)));
                }
            }
        }
    }
}
