/*
 * Paged query for fixed asset statuses, declaring no filtering or ordering options of its own.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;

public record GetFixedAssetStatusesQuery : PageQueryV2<FixedAssetStatusDto>;
