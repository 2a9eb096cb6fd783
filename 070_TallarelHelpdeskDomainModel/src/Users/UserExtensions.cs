namespace Tallarel.Helpdesk.DomainModel.Users
{
    public static class UserExtensions
    {
        private const string AdministratorName = "administrator";

        /// <summary>
        /// Compares the user name without regard to case; a null user name gives false.
        /// </summary>
        public static bool IsSuperAdmin(this User x)
        {
            return x.UserName?.ToLower() == AdministratorName;
        }
    }
}
