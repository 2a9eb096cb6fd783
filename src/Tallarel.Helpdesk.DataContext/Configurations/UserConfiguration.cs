/*
 * Maps users to interoperability.Users and sets up their absence, group, visibility and detail
 * relationships. Group membership goes through the UserUserGroups join table.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations;

public class UserConfiguration : EntityTypeConfiguration<User>
{
    public UserConfiguration()
    {
        ToTable("interoperability.Users");
        HasKey(user => user.Id);
        // Ids are not generated by the database, so each new user needs its Id set before saving.
        Property(user => user.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

        // One-to-zero-or-one: an ongoing absence shares its user's key.
        HasOptional(u => u.OngoingAbsence).WithRequired();

        HasMany(u => u.MemberOf)
            .WithMany()
            .Map(c => c.ToTable("UserUserGroups", "interoperability"));

        // AllGroups rows require a user and expose no navigation back.
        HasMany(u => u.AllGroups).WithRequired();

        HasOptional(u => u.TicketVisibilitySettings).WithRequired(s => s.User);

        Property(u => u.UserRoleHd).HasColumnName(nameof(User.UserRoleHd));
        HasOptional(user => user.UserDetails).WithRequired(s => s.User);
    }
}
