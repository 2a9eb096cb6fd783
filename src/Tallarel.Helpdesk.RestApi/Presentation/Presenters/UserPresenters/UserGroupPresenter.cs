/*
 * Copies a user group's id, name, description, deleted flag and directory-import flag into its
 * REST form, one field each.
 */
using System.Diagnostics.CodeAnalysis;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using UserGroup_REST = Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.UserPresenters
{
    [ExcludeFromCodeCoverage]
    public class UserGroupPresenter : IPresenter<UserGroup, UserGroup_REST>
    {
        public UserGroup_REST Present(UserGroup presentable)
        {
            return new UserGroup_REST
            {
                Id = presentable.Id,
                Name = presentable.Name,
                Description = presentable.Description,
                Deleted = presentable.Deleted,
                IsImportedFromActiveDirectory = presentable.IsImportedFromActiveDirectory
            };
        }
    }
}
