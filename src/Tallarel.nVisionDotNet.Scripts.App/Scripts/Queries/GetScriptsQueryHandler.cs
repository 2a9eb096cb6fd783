/*
 * Lists scripts a page at a time by turning GetScriptsQuery into a ScriptListDtoSpecification and
 * letting the repository run it.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Scripts.App.Extensions;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Queries;
using MediatR;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Queries;

public sealed class GetScriptsQueryHandler
    : IQueryHandler<GetScriptsQuery, PageResultV2<ScriptListDto>>,
      IRequestHandler<GetScriptsQuery, PageResultV2<ScriptListDto>>
{
    #region Public constructor(s)

    public GetScriptsQueryHandler(IScriptRepository repository, CallContext callContext)
    {
        _repository = repository;
        _callContext = callContext;
    }

    #endregion

    #region IRequestHandler<GetScriptsQuery, PageResultV2<ScriptListDto>> implementation

    public async Task<PageResultV2<ScriptListDto>> Handle(
        GetScriptsQuery request,
        CancellationToken cancellationToken)
    {
        // The caller's script role from the call context goes into the specification next to
        // paging, filtering and ordering, so the role is available to the repository query. Limit
        // maps to Take and Offset to Skip: Limit 20 with Offset 40 skips 40 rows and returns rows
        // 41 to 60.
        var specification = new ScriptListDtoSpecification
        {
            UserRole = _callContext.GetUserRoleScript(),
            Take = request.Limit,
            Skip = request.Offset,
            Filtering = request.Filter,
            Ordering = request.Order
        };

        return await _repository.GetAsync(specification, cancellationToken);
    }

    #endregion

    #region Private fields

    private readonly IScriptRepository _repository;
    private readonly CallContext _callContext;

    #endregion
}
