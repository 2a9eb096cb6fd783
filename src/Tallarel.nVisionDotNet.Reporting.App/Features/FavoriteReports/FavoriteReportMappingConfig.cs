/*
 * Registers the Mapster mapping from the FavoriteReport entity to FavoriteReportDto, filling the
 * DTO's CreatedDate from the entity's CreationDate, since the names differ.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.FavoriteReports;

using Mapster;
using Tallarel.nVisionDotNet.Domain.FavoriteReports;
using Tallarel.nVisionDotNet.Reporting.Contracts.FavoriteReports;

public class FavoriteReportMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        config.ForType<FavoriteReport, FavoriteReportDto>()
            .Map(dst => dst.CreatedDate, src => src.CreationDate);
    }
}
