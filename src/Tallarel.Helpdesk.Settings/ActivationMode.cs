/*
 * Lists the three activation modes that user settings can select.
 */
namespace Tallarel.Helpdesk.Settings
{
    public enum ActivationMode
    {
        Auto,
        ActivationToken,
        Administrator
    }
}
