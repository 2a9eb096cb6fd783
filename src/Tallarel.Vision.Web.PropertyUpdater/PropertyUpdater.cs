/*
 * Pairs a value with a flag saying whether it should be applied, so a caller can tell "leave as
 * is" apart from "set to this", including setting null or a default. Implicit conversions let a
 * bare value stand for Update, and the attached converter builds instances from incoming input.
 */
using System.ComponentModel;

namespace Tallarel.Vision.Web.PropertyUpdater
{
    [TypeConverter(typeof(PropertyUpdaterTypeConverter))]
    public struct PropertyUpdater<TProperty>
    {
        public PropertyUpdater( bool needsUpdate, TProperty value )
            : this()
        {
            NeedsUpdate = needsUpdate;
            NewValue = value;
        }

        public bool NeedsUpdate
        {
            get;
            private set;
        }

        public TProperty NewValue
        {
            get;
            private set;
        }

        public static implicit operator PropertyUpdater<TProperty>(TProperty newValue)
        {
            return PropertyUpdater<TProperty>.Update(newValue);
        }

        /// <summary>
        /// A Keep() instance converts to default(TProperty), so check NeedsUpdate before trusting
        /// the result.
        /// </summary>
        public static implicit operator TProperty(PropertyUpdater<TProperty> updater)
        {
            return updater.NewValue;
        }

        public static PropertyUpdater<TProperty> Keep()
        {
            return new PropertyUpdater<TProperty>(false, default(TProperty));
        }

        public static PropertyUpdater<TProperty> Update(TProperty newValue)
        {
            return new PropertyUpdater<TProperty>(true, newValue);
        }
    }
}
