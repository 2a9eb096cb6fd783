/*
 * Looks up one fixed asset status by id and returns it as a DTO, with no user or access check. A
 * missing record becomes a not-found exception carrying the requested id.
 */
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Queries;

/// <summary>
/// Returns fixed asset status by its id
/// </summary>
public sealed class GetFixedAssetStatusByIdQueryHandler : IQueryHandler<GetFixedAssetStatusByIdQuery, FixedAssetStatusDto>
{
    private readonly IFixedAssetStatusRepository _fixedAssetStatusRepository;

    public GetFixedAssetStatusByIdQueryHandler(IFixedAssetStatusRepository fixedAssetStatusRepository)
    {
        _fixedAssetStatusRepository = fixedAssetStatusRepository;
    }


    public async Task<FixedAssetStatusDto> Handle(GetFixedAssetStatusByIdQuery request, CancellationToken cancellationToken)
    {
        var status = await _fixedAssetStatusRepository.GetByIdAsync<FixedAssetStatusDto>(request.FixedAssetStatusId, cancellationToken);

        // The repository reports an unknown id as null; converting it here means callers never
        // receive a null status.
        if (status is null)
        {
            throw new NotFoundSimpleException<int>(request.FixedAssetStatusId);
        }

        return status;
    }
}
