/*
 * Sets who may see a report template space. The levels are numbered 0 to 2 in the order declared.
 */
namespace Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;

public enum ReportTemplateSpaceVisibility
{
    Admin,
    AdminAndUserGroup,
    Everyone
}
