/*
 * Query that asks for one fixed asset status by its id and is answered with a FixedAssetStatusDto.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;

public record GetFixedAssetStatusByIdQuery(int FixedAssetStatusId) : IQuery<FixedAssetStatusDto>;
