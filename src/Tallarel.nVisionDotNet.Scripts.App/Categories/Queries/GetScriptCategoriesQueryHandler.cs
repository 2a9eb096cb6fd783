/*
 * Answers a paged category query by copying its offset, limit, filter and order into a
 * ScriptCategoryDtoSpecification and passing it to the category repository, which returns a page
 * of ScriptCategoryDto.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Queries;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Queries;

public sealed class GetScriptCategoriesQueryHandler: IQueryHandler<GetScriptCategoriesQuery, PageResultV2<ScriptCategoryDto>>
{
    private IScriptCategoryRepository _repository;

    public GetScriptCategoriesQueryHandler(IScriptCategoryRepository repository)
    {
        _repository = repository;
    }

    public async Task<PageResultV2<ScriptCategoryDto>> Handle(GetScriptCategoriesQuery request, CancellationToken cancellationToken)
    {
        // Offset and Limit become Skip and Take with no defaults or bounds applied here, so they
        // reach the specification as given.
        var specification = new ScriptCategoryDtoSpecification
        {
            Skip = request.Offset,
            Take = request.Limit,
            Filtering = request.Filter,
            Ordering = request.Order,
        };

        return await _repository.GetAsync(specification, cancellationToken);
    }
}
