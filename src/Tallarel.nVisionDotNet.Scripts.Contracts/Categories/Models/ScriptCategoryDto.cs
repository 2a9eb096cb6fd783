/*
 * Full category view that combines its scripts with the users and times of creation and last
 * update.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;

public class ScriptCategoryDto
{
    public required Guid Id { get; init; }

    public required string Name { get; init; }

    public required bool IsDefault { get; init; }

    public required ScriptSimpleDto[] Scripts { get; init; }

    public required UserDto CreatedBy { get; init; }

    public required UserDto UpdatedBy { get; init; }

    public required DateTime CreatedAt { get; init; }

    /// <summary>
    /// Required yet nullable, so every initializer must assign it explicitly, even when the value
    /// is null.
    /// </summary>
    public required DateTime? UpdatedAt { get; init; }
}
