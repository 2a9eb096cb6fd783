using Tallarel.BusinessView.Domain.Model.Users.Rest;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.Domain.Model.Users.Group.Rest
{
    /// <summary>
    /// Extensions for transformation to rest model object
    /// </summary>
    public static class SimpleGroupWithSupervisorExtensions
    {
        /// <summary>
        /// Transforms usergroup supervisor to a Rest object
        /// </summary>
        public static SimpleGroupWithSupervisor ToRest(this UserGroupWithSupervisor presentable)
        {
            // Returns null when either the wrapper or its group is null. The supervisor is not
            // checked here; a null supervisor is handed to ToRestSupervisorUser.
            return presentable == null || presentable.Group == null
                ? null
                : new SimpleGroupWithSupervisor
                {
                    Id = presentable.Group.Id,
                    Name = presentable.Group.Name,
                    Supervisor = presentable.Supervisor.ToRestSupervisorUser()
                };
        }
    }
}
