/*
 * Brings one locally stored fixed asset in line with the remote record, both looked up by the
 * command's FixedAssetId. Both reads happen before any branch, so the result depends only on which
 * of the two exists: remote only adds a new entity, local only marks it deleted, both update it
 * from the mapped remote data. No save call is made here.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Commands;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Updates;
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions;
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions.Models.Responses;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Commands;

public sealed class RefreshFixedAssetCommandHandler(
    IMapper mapper,
    IFixedAssetConnector fixedAssetConnector,
    IFixedAssetRepository fixedAssetRepository)
    : ICommandHandler<RefreshFixedAssetCommand>
{
    private IMapper _mapper = mapper;
    private IFixedAssetConnector _fixedAssetConnector = fixedAssetConnector;
    private IFixedAssetRepository _fixedAssetRepository = fixedAssetRepository;

    public async Task Handle(
        RefreshFixedAssetCommand request,
        CancellationToken cancellationToken)
    {
        FixedAsset? localFixedAsset = await _fixedAssetRepository.GetByIdAsync(
            request.FixedAssetId, cancellationToken);

        RemoteFixedAsset? remoteFixedAsset =
            await _fixedAssetConnector.GetFixedAssetByIdAsync(request.FixedAssetId, cancellationToken);

        // When neither side exists, no branch matches and the handler does nothing.
        if (localFixedAsset is null && remoteFixedAsset is not null)
        {
            FixedAssetUpdateModel updateModel = _mapper.Map<FixedAssetUpdateModel>(remoteFixedAsset);

            // The new entity reuses the remote Id, so local and remote keys stay equal and later
            // refreshes find it by the same id.
            await _fixedAssetRepository.AddAsync(
                FixedAsset.Create(remoteFixedAsset.Id, updateModel),
                cancellationToken);
        }
        else if (localFixedAsset is not null && remoteFixedAsset is null)
        {
            // The asset is marked through its own Delete method rather than removed through the
            // repository.
            localFixedAsset.Delete();
        }
        else if (localFixedAsset is not null && remoteFixedAsset is not null)
        {
            var updateModel = _mapper.Map<FixedAssetUpdateModel>(remoteFixedAsset);
            localFixedAsset.Update(updateModel);
        }
    }
}
