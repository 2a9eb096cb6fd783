/*
 * Returns a page of fixed-asset type folders with their items. It translates the query's limit,
 * offset and order into a FixedAssetTypeFolderSpecification and passes the repository's page
 * result through unchanged. Unlike the type list, no filter is applied.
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

public sealed class GetFixedAssetTypeFoldersQueryHandler : IQueryHandler<GetFixedAssetTypeFoldersQuery, PageResultV2<FixedAssetTypeFolderWithItemsDto>>
{
    private readonly IFixedAssetTypeFolderRepository _fixedAssetTypeFolderRepository;
    
    public GetFixedAssetTypeFoldersQueryHandler(IFixedAssetTypeFolderRepository fixedAssetTypeFolderRepository)
    {
        _fixedAssetTypeFolderRepository = fixedAssetTypeFolderRepository;
    }

    public async Task<PageResultV2<FixedAssetTypeFolderWithItemsDto>> Handle(
        GetFixedAssetTypeFoldersQuery request, 
        CancellationToken cancellationToken)
    {
        // A null Limit becomes int.MaxValue, so omitting it returns every folder after Offset; for
        // example, Limit null with Offset 20 skips 20 folders and takes the rest.
        var spec = new FixedAssetTypeFolderSpecification
        {
            Take = request.Limit ?? int.MaxValue,
            Skip = request.Offset,
            Ordering = request.Order
        };

        var result = await _fixedAssetTypeFolderRepository
            .GetAsync<FixedAssetTypeFolderWithItemsDto>(spec, cancellationToken);
            
        return result;
    }
}
