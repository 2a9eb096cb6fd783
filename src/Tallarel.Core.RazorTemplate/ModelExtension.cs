/*
 * Translates a key for a model object registered with a translation service, fills its named
 * placeholders from that object's values, and can return one {html}-separated segment. InitModel
 * must run first, because translation looks the object up in a shared static map. ReleaseModel
 * drops that entry and the invoker cached on first placeholder use.
 */
using Tallarel.Core.Domain.Helper;
using Tallarel.Core.Domain.Interface.Utils;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Tallarel.Core.RazorTemplate
{
    public static class ModelExtension
    {
        private static readonly IDictionary<object, ITranslationService> _modelDictionary = new ConcurrentDictionary<object, ITranslationService>();
        private static readonly IDictionary<object, DeepInvoker> _invokerDictionary = new ConcurrentDictionary<object, DeepInvoker>();

        /// <summary>
        /// Add throws if the object is already registered, so a model must be released before it is
        /// registered again.
        /// </summary>
        public static void InitModel(this object obj, ITranslationService translationService) => _modelDictionary.Add(obj, translationService);

        public static void ReleaseModel(this object obj)
        {
            _modelDictionary.Remove(obj);
            if (_invokerDictionary.ContainsKey(obj))
            {
                _invokerDictionary.Remove(obj);
            }
        }

        public const string KEY_HTML_SEPARATOR_TXT = "{html}";

        public static readonly string[] KEY_HTML_SEPARATOR = new[] { KEY_HTML_SEPARATOR_TXT };

        /// <summary>
        /// Translate and split by HTML REPLACER
        /// </summary>
        /// <param name="idx">-1 is No split | 0 = normal | 1 = html</param>
        public static string translateAndSplit(this object obj, int idx, string key, params object[] args)
        {
            var translated = Regex.Replace(
                _modelDictionary[obj].GetTranslation(key).Result,
                @"\{(?'prop'\w[\w\.0-9]+?)\}",
                m =>
                {
                    var expression = m.Groups["prop"].Value;
                    if (m.Value == KEY_HTML_SEPARATOR_TXT)
                    {
                        // Without a split, {html} becomes a line break; otherwise it is kept as
                        // the split marker.
                        if (idx < 0)
                        {
                            return System.Environment.NewLine;
                        }
                        return m.Value;
                    }
                    _invokerDictionary.TryGetValue(obj, out var deepInvoker);
                    if (deepInvoker == null)
                    {
                        _invokerDictionary.Add(obj, deepInvoker = new DeepInvoker(obj));
                    }
                    return deepInvoker.GetValue(obj, expression);
                }
            );
            if (idx < 0)
            {
                return string.Format(translated, args);
            }
            var parts = translated.Split(KEY_HTML_SEPARATOR, System.StringSplitOptions.None);
            // An index past the last segment yields an empty string; for example, two segments and
            // idx 2 return "".
            if (parts.Length > idx)
            {
                return string.Format(parts[idx], args);
            }
            return string.Empty;
        }

        public static string translate(this object obj, string key, params object[] args) => obj.translateAndSplit(-1 /*all*/, key, args);
    }
}
