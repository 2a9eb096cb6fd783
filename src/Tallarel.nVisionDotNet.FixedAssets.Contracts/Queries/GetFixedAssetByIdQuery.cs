/*
 * Query that asks for a single fixed asset by its id and is answered with a FixedAssetDto.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;

public record GetFixedAssetByIdQuery(int FixedAssetId) : IQuery<FixedAssetDto>;
