/*
 * Category update command with an Id and nullable Name and IsDefault values.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Commands;

public record UpdateScriptCategoryCommand : ICommand
{
    /// <summary>
    /// Excluded from JSON, so this value is never read from a request body and must be assigned in
    /// code.
    /// </summary>
    [JsonIgnore]
    public Guid Id { get; init; }

    public string? Name { get; init; }

    public bool? IsDefault { get; init; }
}
