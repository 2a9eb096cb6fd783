/*
 * An automation run error recording a user who is missing, deleted or inactive.
 */
namespace Tallarel.Helpdesk.Automations.AutomationExceptions
{
    public class UserDeletedAutomationRunError : AutomationRunError
    {
        public UserDeletedAutomationRunError(int userId)
        {
            UserId = userId;
        }

        public int UserId { get; private set; }

        public override string ToString()
        {
            // For user 12 the text is "User with id: 12 doesn't exist, is deleted or isn't
            // active".
            return string.Format("User with id: {0} doesn't exist, is deleted or isn't active", UserId);
        }
    }
}
