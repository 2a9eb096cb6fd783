/*
 * Query that asks for one fixed asset type by its id, including its folder.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;

public record GetFixedAssetTypeByIdQuery(int FixedAssetTypeId) : IQuery<FixedAssetTypeDto>;
