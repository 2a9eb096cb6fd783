/*
 * Positional command that identifies the category to delete only by its Id.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Commands;

public record DeleteScriptCategoryCommand(Guid Id) : ICommand;
