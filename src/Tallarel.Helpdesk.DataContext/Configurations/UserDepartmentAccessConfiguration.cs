/*
 * Records which departments each user may access, one row per user and department pair in
 * interoperability.UserDepartmentAccess, keyed on both ids. Deleting a user or a department
 * deletes its matching rows.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations;

public class UserDepartmentAccessConfiguration : EntityTypeConfiguration<UserDepartmentAccess>
{
    public UserDepartmentAccessConfiguration()
    {
        ToTable("interoperability.UserDepartmentAccess");
        HasKey(e => new
        {
            e.UserId,
            e.DepartmentId
        });

        Property(e => e.UserId).HasColumnName(nameof(UserDepartmentAccess.UserId));
        Property(e => e.DepartmentId).HasColumnName(nameof(UserDepartmentAccess.DepartmentId));
        // The user reaches these rows through HasAccessToDepartments; the department keeps no
        // collection of them.
        HasRequired(e => e.User).WithMany(e => e.HasAccessToDepartments).HasForeignKey(e => e.UserId).WillCascadeOnDelete();
        HasRequired(e => e.Department).WithMany().HasForeignKey(e => e.DepartmentId).WillCascadeOnDelete();
    }
}
