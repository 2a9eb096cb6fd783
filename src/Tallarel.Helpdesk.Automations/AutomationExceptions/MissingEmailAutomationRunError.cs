/*
 * An automation run error recording a user without an email address.
 */
namespace Tallarel.Helpdesk.Automations.AutomationExceptions
{
    public class MissingEmailAutomationRunError : AutomationRunError
    {
        public MissingEmailAutomationRunError(int userId)
        {
            UserId = userId;
        }

        public int UserId { get; private set; }

        public override string ToString()
        {
            // For user 7 the text is "Missing email address for user: 7".
            return string.Format("Missing email address for user: {0}", UserId);
        }
    }
}
