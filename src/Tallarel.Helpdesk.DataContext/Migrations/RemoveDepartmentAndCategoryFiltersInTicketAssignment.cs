using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Linq;
using System.Resources;
using System.Text;

namespace Tallarel.Helpdesk.DataContext.Migrations {
    using System.Data.Entity.Migrations;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.0")]
    public sealed class RemoveDepartmentAndCategoryFiltersInTicketAssignment : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata {
        public override void Up() {
            base.Sql(@"delete from  helpdesk.""Filters"" where ""Discriminator"" 
                    in ('TicketAssignmentCategoryFilter', 'TicketAssignmentDepartmentFilter');
            ");
        }

        public override void Down() {
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(RemoveDepartmentAndCategoryFiltersInTicketAssignment));

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get { return "202003180806330_RemoveDepartmentAndCategoryFiltersInTicketAssignment"; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source {
            get { return null; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
