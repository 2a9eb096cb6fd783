/*
 * Command to create a category; object initializers must set the required Name.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Commands;

public record CreateScriptCategoryCommand() : ICommand<Guid>
{
    public required string Name { get; init; }
}
