/*
 * One row of a time-spent result, adding a group exception flag and a count of users with an
 * exception to the application's basic fields.
 */
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.UnifiedApplications.Domain
{
    public class UnifiedApplicationsTimeSpentResponse
    {
        public int CountOfUsersWithException { get; set; }

        public int Id { get; set; }

        public bool IsExceptionInGroup { get; set; }

        public string Name { get; set; }

        public ProductivityLevel ProductivityLevel { get; set; }

        public int TimeOfUse { get; set; }
    }
}
