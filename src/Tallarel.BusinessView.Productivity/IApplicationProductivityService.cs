using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.Productivity
{
    /// <summary>
    /// Resolves the productivity level of an application for a given user.
    /// </summary>
    public interface IApplicationProductivityService
    {
        /// <summary>
        /// Get application productivity as defined by administrator.
        /// </summary>
        /// <param name="application">Descriptor of application.</param>
        /// <param name="userId">Id of current user. System level productivity differ for users.</param>
        /// <returns></returns>
        ProductivityLevel GetProductivity(UnifiedApplication application, int userId);
    }
}
