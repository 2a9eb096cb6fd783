/*
 * Serves as the base class for compiled Razor templates, HTML-encoding every written value and
 * attribute unless Raw wrapped it. The translate helpers look up a key through the service given
 * to InitModel and replace {name} placeholders with values read from Model through a DeepInvoker.
 * They then format either the whole text or one {html}-separated segment with the caller's
 * arguments. InitModel and Model must both be set before the template body runs.
 */
using Tallarel.Core.Domain.Helper;
using Tallarel.Core.Domain.Interface.Utils;

using RazorEngineCore;

using System;
using System.Text.RegularExpressions;
using System.Web;

namespace Tallarel.Core.RazorTemplate
{
    public class HtmlSafeTemplate : RazorEngineTemplateBase
    {
        public static readonly string[] KeyHtmlSeparator = [KeyHtmlSeparatorTxt];
        public const string KeyHtmlSeparatorTxt = "{html}";

        private ITranslationService _translationService;
        /// <summary>
        /// Created on the first placeholder lookup and reused afterwards, bound to the Model
        /// present at that moment.
        /// </summary>
        private DeepInvoker _invoker;

        public void InitModel(ITranslationService translationService)
        {
            _translationService = translationService;
        }

        public object Raw(object value)
        {
            return new RawContent(value);
        }

        public string translate(string key, params object[] args)
        {
            return TranslateInternal(-1, key, args);
        }

        public string translateAndSplit(int idx, string key, params object[] args)
        {
            return TranslateInternal(idx, key, args);
        }

        /// <summary>
        /// A splitIndex of -1 means the whole text, and 0 or more picks one segment between {html}
        /// markers; for example, "Hi {html}Bye" with 1 gives "Bye", and with 2 gives an empty
        /// string.
        /// </summary>
        private string TranslateInternal(int splitIndex, string key, params object[] args)
        {
            if (_translationService == null)
                return string.Empty;

            var raw = _translationService.GetTranslation(key).Result ?? string.Empty;

            // The pattern needs at least two characters inside the braces, so format slots like
            // {0} survive for SafeFormat, while {html} and dotted paths such as {User.Name} are
            // replaced.
            var replaced = Regex.Replace(
                raw,
                @"\{(\w[\w\.0-9]+?)\}",
                m =>
                {
                    var path = m.Groups[1].Value;

                    if (m.Value == KeyHtmlSeparatorTxt)
                    {
                        // The marker is kept when splitting so that the Split below can find it;
                        // otherwise it becomes a line break.
                        return splitIndex >= 0
                            ? m.Value
                            : Environment.NewLine;
                    }

                    _invoker ??= new DeepInvoker(Model);
                    return _invoker.GetValue(Model, path);
                }
            );

            if (splitIndex < 0)
            {
                return SafeFormat(replaced, args);
            }

            var parts = replaced.Split(KeyHtmlSeparator, StringSplitOptions.None);

            if (parts.Length > splitIndex)
            {
                return SafeFormat(parts[splitIndex], args);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the pattern unchanged when there are no args, or when string.Format throws, for
        /// example on a stray brace.
        /// </summary>
        private static string SafeFormat(string pattern, object[] args)
        {
            if (args == null || args.Length == 0)
                return pattern;

            try
            {
                return string.Format(pattern, args);
            }
            catch
            {
                return pattern;
            }
        }

        private class RawContent
        {
            public RawContent(object value) => Value = value;
            public object Value { get; }
        }

        /// <summary>
        /// Values that are not Raw go through HtmlEncode; attribute values below use
        /// HtmlAttributeEncode on their ToString result.
        /// </summary>
        public override void Write(object obj = null)
        {
            var value = obj is RawContent raw
                ? raw.Value
                : HttpUtility.HtmlEncode(obj);

            base.Write(value);
        }

        public override void WriteAttributeValue(
            string prefix,
            int prefixOffset,
            object value,
            int valueOffset,
            int valueLength,
            bool isLiteral
        )
        {
            var safeValue = value is RawContent raw
                ? raw.Value
                : HttpUtility.HtmlAttributeEncode(value?.ToString());

            base.WriteAttributeValue(
                prefix,
                prefixOffset,
                safeValue,
                valueOffset,
                valueLength,
                isLiteral
            );
        }
    }
}
