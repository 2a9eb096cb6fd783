/*
 * Registers a Mapster mapping from folder entities to folder DTOs in which the edit, move and
 * delete flags are each the negation of IsPredefined. A predefined folder therefore maps with all
 * three flags false, and any other folder maps with all three true.
 */
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using Mapster;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders;

public class ReportTemplateFolderMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        config.ForType<ReportTemplateFolder, ReportTemplateFolderDto>()
            .Map(dst => dst.CanEdit, src => !src.IsPredefined)
            .Map(dst => dst.CanMove, src => !src.IsPredefined)
            .Map(dst => dst.CanDelete, src => !src.IsPredefined);
    }
}
