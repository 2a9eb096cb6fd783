/*
 * Link entity pairing a user with a department id. The internal constructor can only be called
 * within this assembly, and it copies user.Id into UserId when the object is built.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users
{
    public class UserDepartmentAccess
    {
        internal UserDepartmentAccess(User user, int departmentId)
        {
            User = user;
            UserId = user.Id;
            DepartmentId = departmentId;

        }

        #region EF constructors
        private UserDepartmentAccess()
        {
        }
        #endregion


        public int UserId { get; private set; }

        public int DepartmentId { get; private set; }

        public User User { get; private set; }
    }
}
