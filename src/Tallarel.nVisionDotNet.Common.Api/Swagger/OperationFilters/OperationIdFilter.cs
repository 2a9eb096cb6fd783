/*
 * Gives each API operation an OperationId built from its HTTP method, resource segment, first path
 * placeholder and version, and keeps those ids unique within one document generation. Apply
 * derives a base id, gets the set of ids already taken for the current SchemaRepository, and hands
 * both to EnsureUniqueWithDistinguisher. That method tries progressively more specific variants
 * before falling back to numbering. Every call in one generation shares the taken-id set, so the
 * id an operation gets depends on which operations were processed before it.
 */
using System.Text.RegularExpressions;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Swashbuckle.AspNetCore.SwaggerGen;
using Microsoft.OpenApi;

namespace Tallarel.nVisionDotNet.Common.Api.Swagger.OperationFilters;

/// <summary>
/// Operation filter that assigns meaningful, unique OperationIds to Swagger operations.
/// </summary>
/// <remarks>
/// This filter improves OpenAPI generation by:
/// <list type="bullet">
/// <item><description>Creating human-readable operation identifiers based on HTTP method, resource name, and version</description></item>
/// <item><description>Including the first path parameter in operation IDs to improve readability (e.g., "GetUserById")</description></item>
/// <item><description>Handling API versioning by appending version suffixes to the operation id (e.g., "GetItemsV1_0")</description></item>
/// <item><description>Ensuring all operation IDs are unique across the API surface using a thread-safe registry</description></item>
/// <item><description>For duplicate operations, disambiguating using:
///   <list type="number">
///   <item><description>First query parameter name (e.g., "GetQueryStatsV1_0ByPage")</description></item>
///   <item><description>Request body type information (e.g., "GetQueryStatsV1_0WithSearchQueryModel")</description></item>
///   <item><description>Second-to-last static path segment (e.g., "GetQueryStatsV1_0Bindings")</description></item>
///   <item><description>Numbered fallback with underscore (e.g., "GetQueryStatsV1_0_2") as last resort</description></item>
///   </list>
/// </description></item>
/// </list>
/// </remarks>
internal class OperationIdFilter : IOperationFilter
{
    /// <summary>
    /// One registry per document generation (each has its own schema repository), shared across
    /// threads, so each generated document starts with all ids free.
    /// </summary>
    private static readonly ConditionalWeakTable<SchemaRepository, ConcurrentDictionary<string, int>> _usedOperationIdsByDocument = new();

    /// <summary>
    /// Applies the operation filter to set a unique operation id.
    /// </summary>
    /// <param name="operation">The operation to modify.</param>
    /// <param name="context">The operation filter context.</param>
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        // Any exception leaves the operation's existing OperationId as it was, and the exception
        // is not rethrown.
        try
        {
            var apiDesc = context.ApiDescription;
            if (apiDesc is null)
            {
                return;
            }

            // A missing HTTP method is treated as GET.
            var httpMethod = (apiDesc.HttpMethod ?? "Get").ToLowerInvariant();
            var relativePath = apiDesc.RelativePath ?? string.Empty;
            var segments = relativePath.Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();

            // Example: GET "api/v1/users/{userId}" splits into api, v1, users and {userId}. With
            // no version route value and no group name, the "v1" segment yields the suffix "V1".
            var versionSuffix = GetVersionSuffix(apiDesc, segments);

            // The resource is the last segment that is neither a placeholder nor a version,
            // "users" here. If every segment is one of those, as in "{id}", the controller name is
            // used, and "Api" if there is none.
            var resourceSegment = segments.LastOrDefault(s => !s.StartsWith("{") && !IsVersionSegment(s)) ?? GetControllerName(context) ?? "Api";

            // If the path contains any placeholder, one trailing 's' is dropped, so "users"
            // becomes "user". This also happens when the placeholder comes before the resource, as
            // in "users/{id}/orders", which gives "order".
            if (Regex.IsMatch(relativePath, @"\{[^}]+\}") && resourceSegment.EndsWith("s", StringComparison.OrdinalIgnoreCase))
            {
                resourceSegment = resourceSegment[..^1];
            }

            var resourcePart = ToPascalCase(resourceSegment);

            // Only the first placeholder is used. Any name ending in "id", such as "userId",
            // collapses to "ById", while "{slug}" gives "BySlug".
            var pathMatch = Regex.Match(relativePath, @"\{([^}]+)\}");
            var parameterSuffix = "";
            if (pathMatch.Success)
            {
                var paramName = pathMatch.Groups[1].Value;
                var paramPascal = ToPascalCase(paramName.EndsWith("id", StringComparison.OrdinalIgnoreCase) ? "Id" : paramName);
                parameterSuffix = $"By{paramPascal}";
            }

            // The example gives "Get" + "User" + "ById" + "V1" = "GetUserByIdV1".
            var baseId = ToPascalCase(httpMethod) + resourcePart + parameterSuffix;
            if (!string.IsNullOrEmpty(versionSuffix))
            {
                baseId += versionSuffix;
            }

            // A repository seen for the first time gets an empty set that compares ignoring case,
            // so "GetUserByIdV1" and "getuserbyidv1" count as the same id.
            var usedOperationIds = _usedOperationIdsByDocument.GetValue(context.SchemaRepository, _ => new(StringComparer.OrdinalIgnoreCase));
            var finalId = EnsureUniqueWithDistinguisher(usedOperationIds, baseId, operation, segments);
            operation.OperationId = finalId;
        }
        catch
        {
            // ignore
        }
    }

    private static string EnsureUniqueWithDistinguisher(ConcurrentDictionary<string, int> usedOperationIds, string baseId, OpenApiOperation operation, List<string> segments)
    {
        // Each candidate is claimed with a single TryAdd, so two concurrent callers can't both
        // receive the same id.
        if (TryReserve(usedOperationIds, baseId))
        {
            return baseId;
        }

        // First distinguisher: the first query parameter in the operation's current list, e.g.
        // "page" gives "GetUserByIdV1ByPage".
        var queryParam = operation.Parameters?.FirstOrDefault(p => p.In == ParameterLocation.Query);
        if (queryParam is not null && !string.IsNullOrWhiteSpace(queryParam.Name))
        {
            var withParam = baseId + "By" + ToPascalCase(queryParam.Name);
            if (TryReserve(usedOperationIds, withParam))
            {
                return withParam;
            }
        }

        if (operation.RequestBody is not null)
        {
            // Content types are tried in order, each first by its schema's reference id and then
            // by its title, e.g. "WithSearchQueryModel".
            foreach (var contentType in operation.RequestBody.Content)
            {
                var schema = contentType.Value?.Schema;
                var refId = (schema as OpenApiSchemaReference)?.Reference?.Id;
                if (!string.IsNullOrWhiteSpace(refId))
                {
                    var bodyDistinguished = baseId + "With" + ToPascalCase(refId);
                    if (TryReserve(usedOperationIds, bodyDistinguished))
                    {
                        return bodyDistinguished;
                    }
                }

                if (!string.IsNullOrWhiteSpace(schema?.Title))
                {
                    var bodyTitleDistinguished = baseId + "With" + ToPascalCase(schema.Title);
                    if (TryReserve(usedOperationIds, bodyTitleDistinguished))
                    {
                        return bodyTitleDistinguished;
                    }
                }
            }
        }

        // Next is the second-to-last static segment. For "api/v1/queries/bindings/stats" the
        // static segments are api, queries, bindings and stats, so "Bindings" is appended.
        var nonParamSegments = segments.Where(s => !s.StartsWith("{") && !IsVersionSegment(s)).ToList();
        if (nonParamSegments.Count >= 2)
        {
            var firstStatic = nonParamSegments[^2];
            if (!string.IsNullOrWhiteSpace(firstStatic))
            {
                var pathDistinguished = baseId + ToPascalCase(firstStatic);
                if (TryReserve(usedOperationIds, pathDistinguished))
                {
                    return pathDistinguished;
                }
            }
        }

        // The base id was stored with count 0, so the first numbered fallback is "_1", then "_2",
        // and so on; the counter lives on the base id's entry.
        var newCount = usedOperationIds.AddOrUpdate(baseId, 1, (_, existing) => existing + 1);
        var fallback = $"{baseId}_{newCount}";
        // Records the numbered id so later distinguisher attempts can't take it; the TryAdd result
        // is ignored.
        _ = usedOperationIds.TryAdd(fallback, 0);
        return fallback;
    }

    private static bool TryReserve(ConcurrentDictionary<string, int> usedOperationIds, string id) => usedOperationIds.TryAdd(id, 0);

    private static string? GetControllerName(OperationFilterContext context)
    {
        if (context.ApiDescription?.ActionDescriptor?.RouteValues != null &&
            context.ApiDescription.ActionDescriptor.RouteValues.TryGetValue("controller", out var controller) &&
            !string.IsNullOrEmpty(controller))
        {
            return controller;
        }

        if (context.MethodInfo?.DeclaringType is null)
        {
            return null;
        }

        // Uses the declaring type's name minus a trailing "Controller" in any case, e.g.
        // UsersController gives "Users".
        return Regex.Replace(context.MethodInfo.DeclaringType.Name, "Controller$", "", RegexOptions.IgnoreCase);
    }

    private static bool IsVersionSegment(string segment)
    {
        if (string.IsNullOrEmpty(segment))
        {
            return false;
        }
        segment = segment.Trim('/');
        // Matches "v1", "V2.0" or a bare "v"; "version" and "v1beta" don't match.
        return Regex.IsMatch(segment, @"^v\d+(\.\d+)*$", RegexOptions.IgnoreCase) || segment.Equals("v", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Checks, in order, the "version" route value, the "apiVersion" route value, the group name,
    /// then the first version segment. A non-empty group name ends the search even when it has no
    /// digits, which gives an empty suffix.
    /// </summary>
    private static string GetVersionSuffix(ApiDescription apiDesc, List<string> segments)
    {
        if (apiDesc.ActionDescriptor?.RouteValues != null)
        {
            if (apiDesc.ActionDescriptor.RouteValues.TryGetValue("version", out var routeVersion) && !string.IsNullOrEmpty(routeVersion))
            {
                return NormalizeVersionToSuffix(routeVersion);
            }
            if (apiDesc.ActionDescriptor.RouteValues.TryGetValue("apiVersion", out var apiVersion) && !string.IsNullOrEmpty(apiVersion))
            {
                return NormalizeVersionToSuffix(apiVersion);
            }
        }

        if (!string.IsNullOrEmpty(apiDesc.GroupName))
        {
            return NormalizeVersionToSuffix(apiDesc.GroupName);
        }

        var versionSegment = segments.FirstOrDefault(IsVersionSegment);
        if (string.IsNullOrEmpty(versionSegment))
        {
            return string.Empty;
        }

        return NormalizeVersionToSuffix(versionSegment);
    }

    private static string NormalizeVersionToSuffix(string raw)
    {
        if (string.IsNullOrEmpty(raw))
        {
            return string.Empty;
        }

        // Takes the first run of digits and dots, so "v1.0" gives "V1_0" and "2" gives "V2"; text
        // without digits gives no suffix.
        var digits = Regex.Match(raw, @"\d+(\.\d+)*");
        if (!digits.Success)
        {
            return string.Empty;
        }
        var versionNums = digits.Value.Replace('.', '_');
        return $"V{versionNums}";
    }

    private static string ToPascalCase(string input)
    {
        if (string.IsNullOrWhiteSpace(input))
        {
            return string.Empty;
        }
        // Splits on runs of non-alphanumeric characters and upper-cases each token's first
        // character without lowering the rest: "user-profiles" gives "UserProfiles".
        var tokens = Regex.Split(input, @"[^A-Za-z0-9]+").Where(t => !string.IsNullOrWhiteSpace(t)).ToArray();
        if (tokens.Length == 0)
        {
            return string.Empty;
        }
        return string.Concat(tokens.Select(t => char.ToUpperInvariant(t[0]) + (t.Length > 1 ? t[1..] : string.Empty)));
    }
}
