/*
 * Describes the difference between two versions of a user group as per-property updates for the
 * group repository's Update. The constructor compares first with second and, for each of Name,
 * Description and IsImportedFromActiveDirectory that differs, stores an update carrying the value
 * from second. HasChanges reports whether any of the three needs an update. Id is not set by the
 * constructor, so callers assign it before the updater is used to find the group.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.Users
{
    public class UserGroupUpdater : IEntityUpdater<int, UserGroup>
    {
        public UserGroupUpdater(UserGroup first, UserGroup second)
        {
            if (first.Name != second.Name)
            {
                Name = PropertyUpdater<string>.Update(second.Name);
            }
            if (first.Description != second.Description)
            {
                Description = PropertyUpdater<string>.Update(second.Description);
            }
            if(first.IsImportedFromActiveDirectory != second.IsImportedFromActiveDirectory)
            {
                IsImportedFromActiveDirectory = PropertyUpdater<bool>.Update(second.IsImportedFromActiveDirectory);
            }
        }

        public PropertyUpdater<string> Description
        {
            get;
            set;
        }

        public bool HasChanges
        {
            get
            {
                return
                    Name.NeedsUpdate ||
                    Description.NeedsUpdate ||
                    IsImportedFromActiveDirectory.NeedsUpdate;
            }
        }

        public int Id
        {
            get;
            set;
        }
        
        public PropertyUpdater<bool> IsImportedFromActiveDirectory
        {
            get;
            set;
        }

        public PropertyUpdater<string> Name
        {
            get;
            set;
        }
    }
}
