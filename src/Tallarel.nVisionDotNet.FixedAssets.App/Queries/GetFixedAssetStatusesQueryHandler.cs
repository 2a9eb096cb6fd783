/*
 * Returns one page of fixed asset statuses. It turns the query's limit and offset into a status
 * specification and hands that to the repository, setting no filter or ordering of its own.
 */
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Queries;

/// <summary>
/// Returns page of fixed asset statuses
/// </summary>
public sealed class GetFixedAssetStatusesQueryHandler : IQueryHandler<GetFixedAssetStatusesQuery, PageResultV2<FixedAssetStatusDto>>
{
    private readonly IFixedAssetStatusRepository _fixedAssetStatusRepository;

    public GetFixedAssetStatusesQueryHandler(IFixedAssetStatusRepository fixedAssetStatusRepository)
    {
        _fixedAssetStatusRepository = fixedAssetStatusRepository;
    }

    public async Task<PageResultV2<FixedAssetStatusDto>> Handle(GetFixedAssetStatusesQuery request, CancellationToken cancellationToken)
    {
        // A missing Limit becomes int.MaxValue, so Take sets no practical cap; with Limit null and
        // Offset 20, every status after the first 20 is returned.
        var specification = new FixedAssetStatusSpecification()
        {
            Take = request.Limit ?? int.MaxValue,
            Skip = request.Offset
        };

        return await _fixedAssetStatusRepository.GetAsync<FixedAssetStatusDto>(specification, cancellationToken);
    }
}
