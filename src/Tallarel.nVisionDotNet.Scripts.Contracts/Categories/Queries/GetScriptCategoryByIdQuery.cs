/*
 * Query for a single ScriptCategoryDto, selected by its Id.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Queries;

public record GetScriptCategoryByIdQuery(Guid Id) : IQuery<ScriptCategoryDto>;
