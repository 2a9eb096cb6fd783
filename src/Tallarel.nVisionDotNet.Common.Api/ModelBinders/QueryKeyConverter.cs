using System;
using System.Buffers;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.Primitives;

namespace Tallarel.nVisionDotNet.Common.Api.ModelBinders;

public static class QueryKeyConverter {
    /// <summary>
    /// This only matches names that start with a letter, so "filter[name]" becomes "filter.name"
    /// while numeric indices like "[0]" are kept.
    /// </summary>
    private static readonly Regex BracketNotationRegex = new(@"\[([a-zA-Z]\w*)\]", RegexOptions.Compiled);
    /// <summary>
    /// This only strips an index at the end of a segment, for example "Animals[0]" becomes
    /// "Animals".
    /// </summary>
    private static readonly Regex ArrayIndexingRegex = new(@"\[\d+\]$", RegexOptions.Compiled);

    /// <summary>
    /// Any exception, such as malformed JSON in a braced value, makes the whole extraction fail
    /// with a null result, and no partial dictionary is returned.
    /// </summary>
    public static bool TryToExtractToDictionary(
        IQueryCollection query,
        ModelMetadata modelMetadata,
        [NotNullWhen(true)] out Dictionary<string, StringValues>? result) {
        // Keys are compared case-insensitively, so "Filter.Name" and "filter.name" merge into one
        // entry.
        result = new Dictionary<string, StringValues>(StringComparer.OrdinalIgnoreCase);
        try {
            foreach (var (key, value) in query) {
                var transformedKey = key;
                if (BracketNotationRegex.IsMatch(key))
                    transformedKey = BracketNotationRegex.Replace(key, ".$1");

                // Repeated keys and repeated values are appended in arrival order rather than
                // overwritten.
                foreach (var stringValue in value) {
                    if (stringValue is null)
                        continue;

                    // Detect JSON-based query parameters
                    if (modelMetadata is not null
                        && stringValue.StartsWith("{")
                        && stringValue.EndsWith("}"))
                        ExtractFromJson(modelMetadata, transformedKey, stringValue, result);
                    else
                        // Handle non-JSON parameters
                        result[transformedKey] = StringValues.Concat(
                            result.GetValueOrDefault(transformedKey), // Existing values
                            stringValue // New value
                        );
                }
            }
        }
        catch (Exception) {
            result = null;
            return false;
        }

        return true;
    }


    /// <summary>
    /// A braced value is expanded only when its key resolves to a non-string property. For example,
    /// filter={"name":"a","ids":[1,2]} yields filter.name=a, filter.ids[0]=1 and filter.ids[1]=2.
    /// </summary>
    private static void ExtractFromJson(
        ModelMetadata model,
        string key,
        string stringValue,
        Dictionary<string, StringValues> resultDictionary) {
        // An unresolved path (null) or a string property keeps the raw JSON text as a single
        // value.
        var destinationType = FindPropertyTypeInModel(key, model);
        if (destinationType != null && destinationType != typeof(string)) {
            // Parse throws on invalid JSON, and the caller turns that into a failed extraction.
            using var jsonDocument = JsonDocument.Parse(stringValue);
            var root = jsonDocument.RootElement;

            // Recursively extract JSON content
            foreach (var property in root.EnumerateObject())
                ExtractJsonValues(property.Value, $"{key}.{property.Name}", resultDictionary);
        }
        else {
            resultDictionary[key] = StringValues.Concat(
                resultDictionary.GetValueOrDefault(key), // Existing values
                stringValue // New value
            );
        }
    }

    /// <summary>
    /// Finds the property type in the model based on the given path.
    /// </summary>
    /// <param name="path">The path to the property, separated by '.'.</param>
    /// <param name="model">The model metadata containing the property.</param>
    /// <returns>
    /// The type of the property if found; otherwise, <c>null</c>.
    /// </returns>
    private static Type? FindPropertyTypeInModel(string path, ModelMetadata model) {
        // The path is resolved from the bound model's type, so the first segment must be one of
        // its public properties (case-insensitive).
        var segments = path.Split('.');
        var currentType = model.ModelType;

        foreach (var segment in segments) {
            // Clean up segment by removing array indexing brackets (e.g., Animals[0] -> Animals)
            var cleanSegment = ArrayIndexingRegex.Replace(segment, "");

            // Use reflection to find the property
            var property = currentType?.GetProperty(
                cleanSegment,
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase
            );
            // A single unknown segment makes the whole path unresolved.
            if (property == null)
                return null; // Property not found

            // If it's an array or list, descend into the element type
            if (property.PropertyType.IsArray)
                currentType = property.PropertyType.GetElementType();
            else if (property.PropertyType.IsGenericType &&
                     (property.PropertyType.GetGenericTypeDefinition() == typeof(IEnumerable<>) ||
                      Array.Exists(property.PropertyType.GetInterfaces(),
                          i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))))
                currentType = property.PropertyType.GetGenericArguments()[0];
            else
                currentType = property.PropertyType; // Otherwise, use the property type
        }

        return currentType; // The final type after descending
    }

    /// <summary>
    /// Recursively extracts JSON values and maps them to the result dictionary using dot notation.
    /// </summary>
    /// <param name="element">The current JSON element.</param>
    /// <param name="currentPath">The current path in dot notation.</param>
    /// <param name="resultDictionary">The dictionary to store extracted values.</param>
    private static void ExtractJsonValues(
        JsonElement element,
        string currentPath,
        Dictionary<string, StringValues> resultDictionary) {
        // Objects extend the path with ".name", arrays with "[i]", and leaves are stored as text.
        // A JSON null becomes an empty string, and strings lose their quotes.
        switch (element.ValueKind) {
            case JsonValueKind.Object:
                foreach (var property in element.EnumerateObject()) {
                    var propertyPath = $"{currentPath}.{property.Name}";
                    ExtractJsonValues(property.Value, propertyPath, resultDictionary);
                }

                break;

            case JsonValueKind.Array:
                // Indices restart at 0 for each array.
                var index = 0;
                foreach (var arrayItem in element.EnumerateArray()) {
                    var arrayPath = $"{currentPath}[{index}]";
                    ExtractJsonValues(arrayItem, arrayPath, resultDictionary);
                    index++;
                }

                break;

            default:
                // Handle leaf node (value)
                if (resultDictionary.ContainsKey(currentPath)) {
                    // Merge duplicate paths
                    var existingValues = resultDictionary[currentPath];
                    resultDictionary[currentPath] =
                        StringValues.Concat(existingValues, element.ToString());
                }
                else {
                    // Add new path
                    resultDictionary[currentPath] = new StringValues(element.ToString());
                }

                break;
        }
    }
}
