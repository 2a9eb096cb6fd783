/*
 * Describes the differences between two User snapshots as per-property updates, for use as the
 * update description in the local user repository. The constructor compares first against second
 * field by field and records second's value for each one that differs. HasChanges then reports
 * whether any recorded update needs applying.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.PropertyUpdater;

namespace Tallarel.Helpdesk.Users
{
  public class UserUpdater : IEntityUpdater<int, User>
  {
    public int Id { get; set; }
    public PropertyUpdater<string> Email { get; set; }
    public PropertyUpdater<string> UserName { get; set; }
    public PropertyUpdater<string> FullName { get; set; }   
    public PropertyUpdater<UserRole> UserRole { get; set; }
    public PropertyUpdater<bool> Enabled { get; set; }
    public PropertyUpdater<bool> Activated { get; set; }

    /// <summary>
    /// first is the current state and second the desired one; for example, if only FullName
    /// differs, only FullName gets an update carrying second.FullName. Id is not among the compared
    /// fields.
    /// </summary>
    public UserUpdater(User first, User second)
    {
      // String inequality compares text by value, so identical emails produce no update.
      if (first.Email != second.Email)
      {
        Email = PropertyUpdater<string>.Update(second.Email);
      }

      if (first.UserName != second.UserName)
      {
        UserName = PropertyUpdater<string>.Update(second.UserName);
      }

      if (first.FullName != second.FullName)
      {
        FullName = PropertyUpdater<string>.Update(second.FullName);
      }

      if (first.UserRole != second.UserRole)
      {
        UserRole = PropertyUpdater<UserRole>.Update(second.UserRole);
      }

      if (first.Enabled != second.Enabled)
      {
        Enabled = PropertyUpdater<bool>.Update(second.Enabled);
      }

      if (first.Activated != second.Activated)
      {
        Activated = PropertyUpdater<bool>.Update(second.Activated);
      }
    }

    public bool HasChanges 
    {
      get
      {
        // This negated conjunction is true as soon as any one of the six properties reports
        // NeedsUpdate.
        return !(Email.NeedsUpdate == false 
                 && FullName.NeedsUpdate == false 
                 && UserName.NeedsUpdate == false 
                 && UserRole.NeedsUpdate == false 
                 && Enabled.NeedsUpdate == false
                 && Activated.NeedsUpdate == false);
      }
    }
  }
}
