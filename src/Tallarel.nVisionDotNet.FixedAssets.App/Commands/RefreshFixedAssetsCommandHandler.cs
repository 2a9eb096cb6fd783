/*
 * Runs a full sync of every fixed asset against the remote list. All local assets are loaded
 * without filters and indexed by Id. Each remote asset then updates its matching local entity or
 * is added as a new one. Afterwards, local assets whose Id is missing from the remote list are
 * marked deleted. Example: local {1, 2} and remote {2, 3} update 2, add 3 and delete 1.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Commands;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Updates;
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions;
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions.Models.Responses;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Commands;

public sealed class RefreshFixedAssetsCommandHandler(
    IMapper mapper,
    IFixedAssetConnector fixedAssetConnector,
    IFixedAssetRepository fixedAssetRepository)
    : ICommandHandler<RefreshFixedAssetsCommand>
{
    private IMapper _mapper = mapper;
    private IFixedAssetConnector _fixedAssetConnector = fixedAssetConnector;
    private IFixedAssetRepository _fixedAssetRepository = fixedAssetRepository;

    public async Task Handle(
        RefreshFixedAssetsCommand request,
        CancellationToken cancellationToken)
    {
        IReadOnlyCollection<FixedAsset> localFixedAssets =
            await _fixedAssetRepository.GetAllAsync<FixedAsset, int>(
                Array.Empty<IFilter<FixedAsset>>(),
                cancellationToken);

        RemoteFixedAssetListResponse? remoteFixedAssetList =
            await _fixedAssetConnector.GetFixedAssetsAsync(cancellationToken);

        // A null response or null List counts as an empty remote set, so the delete pass below
        // then marks every local asset deleted.
        ICollection<RemoteFixedAsset> remoteFixedAssets = remoteFixedAssetList?.List
            ?? Array.Empty<RemoteFixedAsset>();

        // ToDictionary throws if two local assets share an Id.
        Dictionary<int, FixedAsset> usersLocalCache =
            localFixedAssets.ToDictionary(u => u.Id, u => u);

        foreach (RemoteFixedAsset remoteFixedAsset in remoteFixedAssets)
        {
            FixedAssetUpdateModel updateModel =
                _mapper.Map<FixedAssetUpdateModel>(remoteFixedAsset);

            FixedAsset? fixedAsset;
            // On a cache miss the repository is asked again by id, so an asset that exists but was
            // not in the bulk load is updated rather than added twice.
            if (!usersLocalCache.TryGetValue(remoteFixedAsset.Id, out fixedAsset))
            {
                fixedAsset = await _fixedAssetRepository.GetByIdAsync(remoteFixedAsset.Id, cancellationToken);
            }

            if (fixedAsset is not null)
            {
                fixedAsset.Update(updateModel);
                continue;
            }

            await _fixedAssetRepository.AddAsync(
                FixedAsset.Create(remoteFixedAsset.Id, updateModel),
                cancellationToken);
        }

        // Only assets from the initial load are checked, so those added in the loop above are
        // never deleted here. Each local asset is compared with every remote item, so the cost
        // grows with local count times remote count.
        foreach (FixedAsset fixedAsset in
            localFixedAssets.Where(
                user => remoteFixedAssets.All(u => u.Id != user.Id)))
        {
            fixedAsset.Delete();
        }
    }
}
