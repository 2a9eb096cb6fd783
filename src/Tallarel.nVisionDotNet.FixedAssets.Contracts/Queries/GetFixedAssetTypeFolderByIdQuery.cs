/*
 * Query that asks for one fixed asset type folder by its id and is answered with the folder and
 * the types it contains.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;

public record GetFixedAssetTypeFolderByIdQuery(int FixedAssetTypeFolderId) : IQuery<FixedAssetTypeFolderWithItemsDto>;
