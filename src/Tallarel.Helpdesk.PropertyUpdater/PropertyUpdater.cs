/*
 * Pairs a value with a flag saying whether a property should change, so "leave as is" differs from
 * "set to default". Keep leaves the flag off, while Update and the implicit conversion from a
 * value set it.
 */
using System.ComponentModel;

namespace Tallarel.Helpdesk.PropertyUpdater
{
    [TypeConverter(typeof(PropertyUpdaterTypeConverter))]
    public struct PropertyUpdater<TProperty>
    {
        public TProperty NewValue { get; private set; }
        public bool NeedsUpdate { get; private set; }

        public PropertyUpdater(bool needsUpdate, TProperty value)
            : this()
        {
            NeedsUpdate = needsUpdate;
            NewValue = value;
        }

        public static PropertyUpdater<TProperty> Keep() { return new PropertyUpdater<TProperty>(false, default(TProperty)); }
        public static PropertyUpdater<TProperty> Update(TProperty newValue) { return new PropertyUpdater<TProperty>(true, newValue); }

        public static implicit operator PropertyUpdater<TProperty>(TProperty newValue)
        {
            return Update(newValue);
        }
        /// <summary>
        /// Returns NewValue whatever NeedsUpdate holds, so a Keep instance converts to
        /// default(TProperty).
        /// </summary>
        public static implicit operator TProperty(PropertyUpdater<TProperty> updater)
        {
            return updater.NewValue;
        }
    }
}
