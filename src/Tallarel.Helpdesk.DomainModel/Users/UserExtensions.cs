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

        /// <summary>
        /// The name the e-mails greet a user by: the full name, or the user name when it is blank.
        /// </summary>
        public static string GetFullNameOrUserName(this User user)
        {
            return string.IsNullOrWhiteSpace(user.FullName) ? user.UserName : user.FullName;
        }
    }
}
