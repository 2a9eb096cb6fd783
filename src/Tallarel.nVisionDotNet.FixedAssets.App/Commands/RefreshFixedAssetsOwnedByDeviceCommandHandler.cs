/*
 * Re-checks only the local fixed assets that OwnerHostAssetsFilter selects for the command's
 * DeviceId. Each one is fetched from the remote side by its own Id. A missing remote copy marks
 * the asset deleted, and a found one updates it from the mapped remote data. New remote assets are
 * never added by this handler.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Filters;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Commands;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Updates;
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions;
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions.Models.Responses;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Commands;

public sealed class RefreshFixedAssetsOwnedByDeviceCommandHandler(
    IMapper mapper,
    IFixedAssetConnector fixedAssetConnector,
    IFixedAssetRepository fixedAssetRepository)
    : ICommandHandler<RefreshFixedAssetsOwnedByDeviceCommand>
{
    private IMapper _mapper = mapper;
    private IFixedAssetConnector _fixedAssetConnector = fixedAssetConnector;
    private IFixedAssetRepository _fixedAssetRepository = fixedAssetRepository;

    public async Task Handle(
        RefreshFixedAssetsOwnedByDeviceCommand request,
        CancellationToken cancellationToken)
    {
        IReadOnlyCollection<FixedAsset> localFixedAssets =
            await _fixedAssetRepository.GetAllAsync(
                new IFilter<FixedAsset>[]
                {
                    new OwnerHostAssetsFilter(request.DeviceId)
                },
                cancellationToken);

        // Remote calls run one after another, one request per local asset, so the time taken grows
        // with the number of assets the device owns.
        foreach (FixedAsset localFixedAsset in localFixedAssets)
        {
            RemoteFixedAsset? remoteFixedAsset =
                await _fixedAssetConnector.GetFixedAssetByIdAsync(localFixedAsset.Id, cancellationToken);

            if (remoteFixedAsset is null)
            {
                // continue skips the mapping and Update, so a deleted asset is never updated in
                // the same pass.
                localFixedAsset.Delete();
                continue;
            }

            FixedAssetUpdateModel updateModel =
                _mapper.Map<FixedAssetUpdateModel>(remoteFixedAsset);

            localFixedAsset.Update(updateModel);
        }
    }
}
