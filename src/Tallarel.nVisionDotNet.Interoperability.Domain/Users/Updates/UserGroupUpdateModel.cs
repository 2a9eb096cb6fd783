/*
 * Input for UserGroup.Create and Update. Update skips a null Name or Description but always
 * applies IdSupervisor and both flags, so an omitted flag means false.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Updates
{
    public struct UserGroupUpdateModel
    {
        public string? Name { get; init; }

        public string? Description { get; init; }

        public int? IdSupervisor { get; init; }

        public bool HasSupervisorAccessToProductivity { get; init; }

        public bool IsImportedFromActiveDirectory { get; init; }
    }
}
