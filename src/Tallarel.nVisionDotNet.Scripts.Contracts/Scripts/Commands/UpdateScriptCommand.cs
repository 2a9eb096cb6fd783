/*
 * Command to change one script's name, content, description and optional category.
 */
using System;
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;

using Models;

public record UpdateScriptCommand : ICommand<ScriptUpdateResponse>
{
    /// <summary>
    /// Excluded from JSON, so Id stays Guid.Empty until code sets it.
    /// </summary>
    [JsonIgnore]
    public Guid Id { get; init; }
    /// <summary>
    /// CategoryId may be left null, while the other fields are required.
    /// </summary>
    public Guid? CategoryId { get; init; }
    public required string Name { get; init; }
    public required string Content { get; init; }
    public required string Description { get; init; }
    public required uint ConcurrencyToken { get; init; }
}
