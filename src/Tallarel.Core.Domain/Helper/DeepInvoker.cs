/*
 * Reads a value at a dotted member path such as "Owner.Name" from an object by reflection and
 * returns it as text. The public GetValue splits the path, and the private overload handles one
 * segment per call: it finds a property or field on the current type, reads it, and recurses
 * through a child DeepInvoker for the next segment. Child invokers are created lazily and kept in
 * arrays parallel to the member lists, so repeated lookups reuse them.
 */
using System;
using System.Reflection;

namespace Tallarel.Core.Domain.Helper {
    public class DeepInvoker { // обертка над Reflection, кеширует найденные свойства, поля и вложенные обертки
        private PropertyInfo[] _properites;
        private FieldInfo[] _fileds;
        private DeepInvoker[] _properityInvokers;
        private DeepInvoker[] _filedInvokers;

        /// <summary>
        /// Reads the public property and field lists of o's runtime type once. Later calls must
        /// pass objects of that type, because lookups and cached child invokers depend on it.
        /// </summary>
        public DeepInvoker(object o) {
            var t = o.GetType();
            _properites = t.GetProperties();
            _fileds = t.GetFields();
        }

        public string GetValue(object o, string propertyName) {
            var propertyNames = propertyName.Split('.');
            // An empty string covers both a null starting object and a null value met along the
            // path.
            return GetValue(o, propertyNames, 0)?.ToString() ?? string.Empty;
        }
        private object GetValue(object o, string[] propertyNames, int idx) {
            if (o == null) {
                return string.Empty;
            }
            if (idx >= propertyNames.Length) {
                return o;
            }
            var propertyName = propertyNames[idx];
            PropertyInfo pi = null;
            FieldInfo fi = null;
            // Properties are searched before fields, and names compare ignoring case, so "name"
            // matches Name.
            var propertyIdx = Array.FindIndex(_properites, p => string.Compare(p.Name, propertyName, StringComparison.OrdinalIgnoreCase) == 0);
            if (propertyIdx < 0) {
                propertyIdx = Array.FindIndex(_fileds, p => string.Compare(p.Name, propertyName, StringComparison.OrdinalIgnoreCase) == 0);
                if (propertyIdx >= 0) {
                    fi = _fileds[propertyIdx];
                }
            } else {
                pi = _properites[propertyIdx];
            }
            if(pi == null && fi == null) {
                // A segment that matches no public property or field throws, with the segment text
                // as the parameter name.
                throw new ArgumentOutOfRangeException(propertyName, "Type " + o.GetType().Name + " doesn't have " + propertyName + " attribute");
            }
            object subValue = null;
            if (pi != null) {
                subValue = pi.GetValue(o);
            } else {
                subValue = fi.GetValue(o);
            }
            if (subValue == null) {
                return null;
            }
            var nextIdx = idx + 1;
            // The last segment returns the raw value; only intermediate values get a child
            // invoker.
            if (nextIdx >= propertyNames.Length) {
                return subValue;
            }
            if (pi != null) {
                // Child invokers are cached by member index and built from the first value seen
                // for that member.
                if (_properityInvokers == null) {
                    _properityInvokers = new DeepInvoker[_properites.Length];
                }
                if(_properityInvokers[propertyIdx] == null) {
                    _properityInvokers[propertyIdx] = new DeepInvoker(subValue);
                }
                return _properityInvokers[propertyIdx].GetValue(subValue, propertyNames, nextIdx);
            } else {
                if (_filedInvokers == null) {
                    _filedInvokers = new DeepInvoker[_fileds.Length];
                }
                if (_filedInvokers[propertyIdx] == null) {
                    _filedInvokers[propertyIdx] = new DeepInvoker(subValue);
                }
                return _filedInvokers[propertyIdx].GetValue(subValue, propertyNames, nextIdx);
            }
        }
    }
}
