namespace Tallarel.BusinessView.Settings
{
    /// <summary>
    /// Holds a deserialized value, typed as object, that callers cast to the stored type.
    /// </summary>
    public class SettingsEntry
    {
        /// <summary>
        /// Used only by settings service
        /// No other bound context should mutate this object        
        /// </summary>
        internal SettingsEntry(SettingsKey id, object value)
        {
            Id = id;
            Value = value;
        }

        public SettingsKey Id { get; }

        public object Value { get; }
    }
}
