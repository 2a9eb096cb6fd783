using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Mappings;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Queries;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Queries;

/// <summary>
/// Handler for GetScriptCategoryByIdQuery
/// </summary>
public sealed class GetScriptCategoryByIdQueryHandler : IQueryHandler<GetScriptCategoryByIdQuery, ScriptCategoryDto>
{
    private readonly IScriptCategoryRepository _repository;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="repository">Repository for ScriptCategory</param>
    public GetScriptCategoryByIdQueryHandler(IScriptCategoryRepository repository)
    {
        _repository = repository;
    }

    /// <summary>
    /// Handles the query to get a script category by id
    /// </summary>
    /// <param name="request">Request query containing the ID of the script category to retrieve</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>Task containing the script category DTO</returns>
    public async Task<ScriptCategoryDto?> Handle(
        GetScriptCategoryByIdQuery request, CancellationToken cancellationToken)
    {
        // Loads both author users and the scripts with the category, so the mapping can fill those
        // fields in one call instead of seeing unloaded navigations.
        var repositoryEntity = await _repository.GetByIdAsync(request.Id,
            [
                new IncludeSingle<ScriptCategory, User>(x => x.CreatedByUser),
                new IncludeSingle<ScriptCategory, User>(x => x.UpdatedByUser),
                new IncludeMany<ScriptCategory, Domain.Models.Script>(x => x.Scripts),
            ],
            cancellationToken: cancellationToken);

        // An unknown id yields null rather than an exception, so callers must treat a missing
        // category as a normal result.
        return repositoryEntity is null
            ? null
            : ScriptCategoryMappings.Map(repositoryEntity);
    }
}
