/*
 * Returns a page of fixed assets for the current user. The user is loaded first because the
 * specification is built from it. The specification also carries the query's paging, filter and
 * order. The repository runs it, then the mapping service fills navigation properties on the items
 * of the returned page.
 */
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.FixedAssets.App.Mapping;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Interoperability;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Queries;

/// <summary>
/// Returns page of fixed assets
/// </summary>
public sealed class GetFixedAssetsQueryHandler : IQueryHandler<GetFixedAssetsQuery, PageResultV2<FixedAssetDto>>
{
    private readonly IFixedAssetRepository _fixedAssetRepository;
    private readonly IUserRepository _userRepository;
    private readonly IFixedAssetMappingService _mappingService;

    public GetFixedAssetsQueryHandler(
        IFixedAssetRepository fixedAssetRepository,
        IUserRepository userRepository,
        IFixedAssetMappingService mappingService)
    {
        _fixedAssetRepository = fixedAssetRepository;
        _userRepository = userRepository;
        _mappingService = mappingService;
    }

    public async Task<PageResultV2<FixedAssetDto>> Handle(GetFixedAssetsQuery request, CancellationToken cancellationToken)
    {
        var user = await _userRepository.GetCurrentUserAsync(cancellationToken);

        // A null Limit becomes int.MaxValue, meaning no page-size cap. Filter and Order are passed
        // on unchanged for the specification to apply alongside the user passed to its
        // constructor.
        var specification = new FixedAssetSpecification(user)
        {
            Take = request.Limit ?? int.MaxValue,
            Skip = request.Offset,
            Filtering = request.Filter,
            Ordering = request.Order
        };

        var result = await _fixedAssetRepository.GetAsync<FixedAssetDto>(specification, cancellationToken);
        // Filling runs on result.Items, the page already cut by Skip and Take, not on every
        // matching asset; the same result object is then returned.
        await _mappingService.FillNavigationPropertiesAsync(result.Items, cancellationToken);

        return result;
    }
}
