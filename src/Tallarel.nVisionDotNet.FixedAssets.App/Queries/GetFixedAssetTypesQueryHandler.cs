/*
 * Returns a page of fixed-asset types by building a FixedAssetTypeSpecification from the query's
 * limit, offset, filter and order. The specification is handed to the repository, which maps the
 * rows to FixedAssetTypeDto.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;
using MediatR;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Queries;

public sealed class GetFixedAssetTypesQueryHandler : IQueryHandler<GetFixedAssetTypesQuery, PageResultV2<FixedAssetTypeDto>>
{
    private readonly IFixedAssetTypeRepository _fixedAssetTypeRepository;
    
    public GetFixedAssetTypesQueryHandler(IFixedAssetTypeRepository fixedAssetTypeRepository)
    {
        _fixedAssetTypeRepository = fixedAssetTypeRepository;
    }

    public async Task<PageResultV2<FixedAssetTypeDto>> Handle(
        GetFixedAssetTypesQuery request, 
        CancellationToken cancellationToken)
    {
        // Take falls back to int.MaxValue when Limit is null, so no cap is applied; for example,
        // Limit 10 with Offset 30 returns the fourth page of ten.
        var spec = new FixedAssetTypeSpecification
        {
            Take = request.Limit ?? int.MaxValue,
            Skip = request.Offset,
            Filtering = request.Filter,
            Ordering = request.Order
        };

        // The page result is returned exactly as the repository built it.
        return await _fixedAssetTypeRepository.GetAsync<FixedAssetTypeDto>(spec, cancellationToken);
    }
}
