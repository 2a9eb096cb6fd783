/*
 * Returns one fixed-asset type by id, letting the repository produce FixedAssetTypeDto directly. A
 * missing row becomes a NotFoundSimpleException carrying the requested id, so callers get either a
 * DTO or an exception, never null.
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

public sealed class GetFixedAssetTypeByIdQueryHandler : IQueryHandler<GetFixedAssetTypeByIdQuery, FixedAssetTypeDto>
{
    private readonly IFixedAssetTypeRepository _fixedAssetTypeRepository;
    
    public GetFixedAssetTypeByIdQueryHandler(IFixedAssetTypeRepository fixedAssetTypeRepository)
    {
        _fixedAssetTypeRepository = fixedAssetTypeRepository;
    }

    public async Task<FixedAssetTypeDto> Handle(
        GetFixedAssetTypeByIdQuery request, 
        CancellationToken cancellationToken)
    {
        var fixedAssetType = await _fixedAssetTypeRepository
            .GetByIdAsync<FixedAssetTypeDto>(request.FixedAssetTypeId, cancellationToken);
        
        // A null from the repository is treated as not found, and the id is kept in the exception
        // so the caller can report which type was missing.
        if (fixedAssetType == null)
        {
            throw new NotFoundSimpleException<int>(request.FixedAssetTypeId);
        }
        
        return fixedAssetType;
    }
}
