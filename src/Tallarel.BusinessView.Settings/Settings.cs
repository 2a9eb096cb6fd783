namespace Tallarel.BusinessView.Settings
{
    using System;
    using Tallarel.BusinessView.DomainModel;
    using Tallarel.nVision.Web.DomainCore;

    /// <summary>
    /// Settings enitity that holds system settings.
    /// </summary>
    public class Settings : IEntity<SettingsKey>
    {
        /// <summary>
        /// Gets id of the entity.
        /// </summary>
        public SettingsKey Id { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether it's readonly setting.
        /// </summary>
        public bool IsReadOnly { get; protected set; }
        
        /// <summary>
        /// Gets type of settings.
        /// </summary>
        public string Type { get; protected set; }
        
        /// <summary>
        /// Gets or sets value of setting.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Creates settings object.
        /// </summary>
        /// <param name="key">Id of the entity.</param>
        /// <param name="value">Value of entity.</param>
        /// <param name="isReadOnly">Is readonly setting.</param>
        /// <param name="type">Type name of setting.</param>
        public static Settings GetSettingsEntry(SettingsKey key, string value, bool isReadOnly, Type type)
        {
            // Type holds the full type name, which SettingsService later resolves by name to
            // deserialize the stored JSON.
            return new Settings()
            {
                Id = key,
                Value = value,
                IsReadOnly = isReadOnly,
                Type = type.ToString()
            };
        }
    }
}
