/*
 * Mapster mapping rules for report template spaces. One rule builds the flat list DTO from the
 * entity alone. The other builds the detailed DTO from a tuple of the entity, its folder tree, a
 * template count and a schedule count. The permission flags are ignored in both rules, so they
 * come out of the mapping at their default values.
 */
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;
using Mapster;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces;

public class ReportTemplateSpaceMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        // CreatedBy and UpdatedBy are named differently on the entity, so they are mapped
        // explicitly from the user navigation properties.
        config.ForType<ReportTemplateSpace, ReportTemplateSpaceSimpleDto>()
            .Map(dst => dst.CreatedBy, 
                src => src.CreatedByUser)
            .Map(dst => dst.UpdatedBy, 
                src => src.UpdatedByUser)
            .Ignore(dst => dst.CanEdit)
            .Ignore(dst => dst.CanDelete)
            .Ignore(dst => dst.CanEditAccess);
        
        // The tuple position sets the meaning of each value: Item3 becomes TemplateCount and Item4
        // becomes ScheduleCount, so swapping the two ints at the call site swaps the counts
        // silently. Mapping dest from Item1 first copies the entity's same-named members, and the
        // later maps then fill the members the tuple adds. UserGroupIds flattens the join rows
        // into an array of IDs.
        config.ForType<(ReportTemplateSpace, List<ReportTemplateFolderTreeDto>, int, int), ReportTemplateSpaceDto>()
            .Map(dest => dest, 
                src => src.Item1)
            .Map(dst => dst.CreatedBy, 
                src => src.Item1.CreatedByUser)
            .Map(dst => dst.UpdatedBy, 
                src => src.Item1.UpdatedByUser)
            .Map(dst => dst.Folders, 
                src => src.Item2)
            .Map(dst => dst.TemplateCount, 
                src => src.Item3)
            .Map(dst => dst.ScheduleCount, 
                src => src.Item4)
            .Map(dst => dst.UserGroupIds, 
                src => src.Item1.UserGroups.Select(x => x.UserGroupId).ToArray())
            .Ignore(dst => dst.CanEdit)
            .Ignore(dst => dst.CanDelete)
            .Ignore(dst => dst.CanEditAccess);
    }
}
