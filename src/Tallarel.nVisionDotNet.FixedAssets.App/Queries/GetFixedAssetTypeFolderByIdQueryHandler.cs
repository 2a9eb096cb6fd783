/*
 * Returns one fixed-asset type folder by id together with its items, read from the repository
 * straight into FixedAssetTypeFolderWithItemsDto, whose Items the mapping config fills from the
 * folder's Items. A missing folder raises NotFoundSimpleException with the requested id instead of
 * returning null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;
using MediatR;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Queries;

public sealed class GetFixedAssetTypeFolderByIdQueryHandler : IQueryHandler<GetFixedAssetTypeFolderByIdQuery, FixedAssetTypeFolderWithItemsDto>
{
    private readonly IFixedAssetTypeFolderRepository _fixedAssetTypeFolderRepository;
    
    public GetFixedAssetTypeFolderByIdQueryHandler(
        IFixedAssetTypeFolderRepository fixedAssetTypeFolderRepository)
    {
        _fixedAssetTypeFolderRepository = fixedAssetTypeFolderRepository;
    }

    public async Task<FixedAssetTypeFolderWithItemsDto> Handle(
        GetFixedAssetTypeFolderByIdQuery request, 
        CancellationToken cancellationToken)
    {
        var fixedAssetTypeFolder = await _fixedAssetTypeFolderRepository
            .GetByIdAsync<FixedAssetTypeFolderWithItemsDto>(request.FixedAssetTypeFolderId, cancellationToken);
        
        // Null means no folder has that id; for example, a request for folder 42 that finds
        // nothing throws with 42 as its key.
        if (fixedAssetTypeFolder == null)
        {
            throw new NotFoundSimpleException<int>(request.FixedAssetTypeFolderId);
        }
        
        return fixedAssetTypeFolder;
    }
}
