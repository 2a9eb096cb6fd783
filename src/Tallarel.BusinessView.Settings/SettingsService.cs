/*
 * Stores each setting as a JSON string plus a type name, and converts between that form and typed
 * values. Get and GetAll find a row through GetSetting, resolve its type name with Type.GetType,
 * and deserialize the JSON into that type. Update with a string first parses it as JSON of the
 * stored type, then passes the result to Update with an object. That overload validates ranges,
 * checks the read-only flag and the type, and raises SettingsValueChanged only when the serialized
 * value differs from the stored one.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.Settings.DomainEvents;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Newtonsoft.Json;

namespace Tallarel.BusinessView.Settings
{
    public interface ISettingsContext
    {
        System.Data.Entity.DbSet<Settings> Settings { get; }
    }

    public interface ISettingsService
    {
        SettingsEntry Get(SettingsKey key);

        /// <summary>
        /// Provides settings by all keys
        /// </summary>
        /// <returns>Retrieve settings</returns>
        List<SettingsEntry> GetAll(List<SettingsKey> keys);

        /// <summary>
        /// Updates setting
        /// </summary>
        /// <param name="key">Name of setting</param>
        /// <param name="value">New value of setting</param>
        void Update(SettingsKey key, object value);

        /// <summary>
        /// Updates setting
        /// </summary>
        /// <param name="key">Name of setting</param>
        /// <param name="value">New value of setting</param>
        void Update(SettingsKey key, string value);
    }

    public class SettingsService : ISettingsService
    {
        /// <summary>
        /// The lock object is static, so it is shared by every SettingsService instance in the
        /// process, not just within one scope. It keeps the read, compare and write steps of Update
        /// from interleaving between calls.
        /// </summary>
        private static readonly object _settingsLock = new object();
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;
        private readonly ISettingsContext _settingsContext;

        public SettingsService(
            ISettingsContext settingsContext,
            IEventBus eventBus,
            IOriginContext originContext)
        {
            _settingsContext = settingsContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public SettingsEntry Get(SettingsKey key)
        {
            var settings = GetSetting(key);
            // Type holds the string produced by Type.ToString() in Settings.GetSettingsEntry, such
            // as System.Int32. Type.GetType turns that string back into a type for JSON
            // deserialization.
            var settingsType = System.Type.GetType(settings.Type);
            return new SettingsEntry(
                key,
                JsonConvert.DeserializeObject(
                    settings.Value,
                    settingsType));
        }

        public List<SettingsEntry> GetAll(List<SettingsKey> keys)
        {
            // Results keep the order of the keys passed in. A key with no row throws
            // NotFoundException from GetSetting, so no partial list is returned.
            return keys.Select(key => Get(key)).ToList();
        }

        /// <summary>
        /// Example: if the stored type is System.Int32, the string 75 deserializes to a boxed int
        /// 75 before it is validated.
        /// </summary>
        public void Update(SettingsKey key, string value)
        {
            var setting = GetSetting(key);
            Update(
                key,
                JsonConvert.DeserializeObject(
                    value,
                    System.Type.GetType(setting.Type)));
        }

        public void Update(SettingsKey key, object value)
        {
            Require.IsTrue<ArgumentNullException<object>>(
                value != null,
                () => new ArgumentNullException<object>("Setting value is null"));

            // Range checks run before the lock is taken. Each case casts to int, so for these keys
            // the value must already be a boxed int. ProductivityAlertThreshold accepts 1 to 100,
            // UnProductiveAlertThreshold accepts 0 to 120, and DataRetentionTime accepts 1 or
            // more. All other keys skip this step.
            switch (key)
            {
                case SettingsKey.ProductivityAlertThreshold:
                    var productivityThreshold = (int)value;
                    Require.IsTrue<ArgumentNullException<object>>(
                        productivityThreshold > 0 && productivityThreshold <= 100,
                        () => new ArgumentNullException<object>(
                            "New value is not in range (1, 100)"));
                    break;

                case SettingsKey.UnProductiveAlertThreshold:
                    var unproductiveThreshold = (int)value;
                    Require.IsTrue<ArgumentNullException<object>>(
                        unproductiveThreshold >= 0 && unproductiveThreshold <= 120,
                        () => new ArgumentNullException<object>(
                            "New value is not in range (1, 120)"));
                    break;

                case SettingsKey.DataRetentionTime:
                    Require.IsTrue<ArgumentNullException<object>>(
                        (int)value >= 1,
                        () => new ArgumentNullException<object>(
                            "New value can't be lower than 1"));
                    break;
                default:
                    break;
            }

            lock (_settingsLock)
            {
                var setting = GetSetting(key);
                // A read-only row raises ForbiddenException. The value's runtime type must equal
                // the stored type exactly, so a long passed for an int setting is rejected with
                // ArgumentException.
                Require.IsFalse<ForbiddenException>(
                    setting.IsReadOnly,
                    () => new ForbiddenException("This setting is read-only"));
                Require.IsTrue<ArgumentException<System.Type>>(
                    System.Type.GetType(setting.Type) == value.GetType(),
                    () => new ArgumentException<System.Type>("Invalid setting type"));

                // Comparing the JSON forms means an unchanged value triggers no event. For
                // example, if the stored value is 50 and the new value is 75, Value becomes 75 and
                // the event carries old 50 and new 75. Passing 50 again changes nothing.
                if (JsonConvert.SerializeObject(value) != setting.Value)
                {
                    var oldValue = setting.Value;
                    setting.Value = JsonConvert.SerializeObject(value);
                    // The event's old value is captured before assignment, so it holds the previous
                    // JSON string.
                    _eventBus.Trigger(
                        new DomainEvents.SettingsValueChanged(
                            key,
                            oldValue,
                            value,
                            _originContext.Origin));
                }
            }
        }

        private Settings GetSetting(SettingsKey key)
        {
            // SingleOrDefault throws if two rows share a key. If no row matches, the check below
            // raises NotFoundException.
            var setting = _settingsContext.Settings.SingleOrDefault(k => k.Id == key);
            Require.IsTrue<NotFoundException<object>>(
                setting != null,
                () => new NotFoundException<object>("Settings entry not found"));
            return setting;
        }
    }
}
