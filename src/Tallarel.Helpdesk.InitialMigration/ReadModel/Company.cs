/*
 * Holds one legacy company row. The assignment service turns CompanyId and Name into a department
 * and drops the other fields.
 */
namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public class Company
    {
        public int CompanyId { get; set; }

        public string Description { get; set; }

        public string Guid { get; set; }

        public int? MapId { get; set; }

        public string Name { get; set; }

        public int? ParentCompanyId { get; set; }
    }
}
