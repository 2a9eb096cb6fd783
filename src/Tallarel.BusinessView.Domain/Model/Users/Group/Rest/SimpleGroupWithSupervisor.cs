using Tallarel.BusinessView.Domain.Model.Users.Rest;
namespace Tallarel.BusinessView.Domain.Model.Users.Group.Rest
{
    /// <summary>
    /// Rest model object - representation of a user group with appropriate supervisor
    /// </summary>
    public class SimpleGroupWithSupervisor : SimpleGroup
    {
        /// <summary>
        /// Supervisor for the given group
        /// </summary>
        public SupervisorUserRest Supervisor { get; set; }
    }
}
