/*
 * Plain holder for a new user's email, full name and password strings.
 */
namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewUser
    {
        public string Email { get; set; }
        public string FullName { get; set; }
        public string Password { get; set; }
    }
}
