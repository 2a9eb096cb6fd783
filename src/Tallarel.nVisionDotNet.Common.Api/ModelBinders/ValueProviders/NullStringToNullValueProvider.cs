using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Tallarel.nVisionDotNet.Common.Api.ModelBinders.ValueProviders;

/// <summary>
/// A value provider that replaces string value null with a null value for compatibility with GET requests.
/// </summary>
internal class NullStringToNullValueProvider : IValueProvider {
    /// <summary>
    /// The separator used to concatenate keys.
    /// </summary>
    private const char Dot = '.';

    /// <summary>
    /// The value provider to use if the input is not the string value 'null'.
    /// </summary>
    private readonly IValueProvider _inner;

    /// <summary>
    /// The model's metadata.
    /// </summary>
    private readonly ModelMetadata _modelMetadata;

    public NullStringToNullValueProvider(IValueProvider inner, ModelMetadata modelMetadata) {
        _inner = inner;
        _modelMetadata = modelMetadata;
    }

    #region IValueProvider Members

    public bool ContainsPrefix(string prefix) => _inner.ContainsPrefix(prefix);

    /// <summary>
    /// Only a single value of exactly "null" or "false" (ignoring case) can be replaced. Everything
    /// else, including multi-value results, passes through unchanged.
    /// </summary>
    public ValueProviderResult GetValue(string key) {
        var result = _inner.GetValue(key);

        if (result == ValueProviderResult.None) {
            return result;
        }

        if (result.Length == 1) {
            var needsNullEmulation = string.Equals(result.FirstValue, "null", StringComparison.OrdinalIgnoreCase);
            var needsFalseEmulation = string.Equals(result.FirstValue, "false", StringComparison.OrdinalIgnoreCase);

            // "NULL" and "False" match as well.
            if (needsNullEmulation || needsFalseEmulation) {
                // possible null or false missinterpretation
                ModelMetadata? metadata = GetPropertyMetadata(_modelMetadata, key);
                var propertyData = false;
                // && binds tighter than ||. Nullable<T> counts as a value type, so "null" is
                // replaced for both int and int?, and "false" only for an int? property. A bool
                // property receiving "false" keeps its value.
                if (needsNullEmulation && (metadata?.ModelType.IsValueType ?? false) ||
                    !needsNullEmulation && metadata?.ModelType == typeof(int?)) {
                    propertyData = true;
                }

                if (propertyData) {
                    // The empty string keeps the inner result's culture.
                    return new ValueProviderResult("", result.Culture);
                }
            }
        }

        return result;
    }

    #endregion

    /// <summary>
    /// Splits the specified key into segments, locates the corresponding nested <see
    /// cref="ModelMetadata"/> in the model graph,
    /// and returns the metadata for the property referenced by <paramref name="key"/>.
    /// For simple (non-dotted) keys the method locates the property metadata on the root
    /// <paramref name="root"/> metadata.
    /// For dotted keys it walks the segments and returns null if any link is missing.
    /// </summary>
    /// <param name="root">The root metadata to begin the lookup (usually the model’s own metadata).</param>
    /// <param name="key">A possibly dot-separated property path (or a simple property name).</param>
    /// <returns>The nested ModelMetadata or null when the path does not exist.</returns>
    private static ModelMetadata? GetPropertyMetadata(ModelMetadata? root, string key) {
        // A null root or any missing segment yields null, which means no replacement.
        if (key.Contains(Dot)) {
            var segments = key.Split(Dot);
            var metadata = root;
            foreach (var segment in segments) {
                metadata = metadata?.Properties.FirstOrDefault(x =>
                    string.Equals(x.PropertyName, segment, StringComparison.OrdinalIgnoreCase));
                if (metadata == null)
                    return null;
            }

            return metadata;
        }
        else {
            if (root is null)
                return null;

            return root.Properties.FirstOrDefault(x =>
                string.Equals(x.PropertyName, key, StringComparison.OrdinalIgnoreCase));
        }
    }
}
