/*
 * Holds a user's Language and a free-form Settings string.
 */
namespace Tallarel.BusinessView.RestModels.Resources.Users
{
    public class UserCustomSettings
    {
        public string Language { get; set; }
        public string Settings { get; set; }
    }
}
