/*
 * Loads one fixed asset and returns it only if the current user may see it, then has the mapping
 * service fill in its navigation properties. The current user is fetched first and the asset
 * second. The access check uses the asset's owner department and responsible user. A missing asset
 * and a forbidden one both end in the same not-found exception carrying the requested id, so a
 * caller cannot tell them apart.
 */
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.FixedAssets.App.Mapping;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Interoperability;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Extensions;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Queries;

/// <summary>
/// Returns fixed asset with navigation properties by its id
/// </summary>
public sealed class GetFixedAssetByIdQueryHandler : IQueryHandler<GetFixedAssetByIdQuery, FixedAssetDto>
{
    private readonly IFixedAssetRepository _fixedAssetRepository;
    private readonly IUserRepository _userRepository;
    private readonly IFixedAssetMappingService _mappingService;

    public GetFixedAssetByIdQueryHandler(
        IFixedAssetRepository fixedAssetRepository,
        IUserRepository userRepository,
        IFixedAssetMappingService mappingService)
    {
        _fixedAssetRepository = fixedAssetRepository;
        _userRepository = userRepository;
        _mappingService = mappingService;
    }

    public async Task<FixedAssetDto> Handle(GetFixedAssetByIdQuery request, CancellationToken cancellationToken)
    {
        var currentUser = await _userRepository.GetCurrentUserAsync(cancellationToken);
        var asset = await _fixedAssetRepository.GetByIdAsync<FixedAssetDto>(request.FixedAssetId, cancellationToken);

        // The null test must come first: the short-circuit || then skips the access check, which
        // would otherwise read fields of a missing asset.
        if (asset is null || currentUser.HasAccessToAsset(asset.OwnerDepartmentId, asset.ResponsibleUserId) == false)
        {
            throw new NotFoundSimpleException<int>(request.FixedAssetId);
        }

        // Reached only after the access check passed, so navigation data is filled for visible
        // assets alone.
        return await _mappingService.FillNavigationPropertiesAsync(asset, cancellationToken);
    }
}
