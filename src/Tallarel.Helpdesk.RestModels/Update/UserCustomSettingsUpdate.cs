/*
 * Holds one user's custom settings as a single Data string.
 */
namespace Tallarel.Helpdesk.RestModels.Update
{
    public class UserCustomSettingsUpdate
    {
        public string Data { get; set; }
    }
}
