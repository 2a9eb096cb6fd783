namespace Tallarel.BusinessView.Users
{
    /// <summary>
    /// A user's interface language and the settings text the web client keeps for the user.
    /// </summary>
    public class UserCustomSettings
    {
        public string UserLanguage { get; set; }

        public string Settings { get; set; }
    }
}
