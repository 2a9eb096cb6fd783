namespace Tallarel.BusinessView.RestApi.Models
{
    /// <summary>
    /// Body of PUT users/me/settings.
    /// </summary>
    public class UserCustomSettingsUpdateModel
    {
        public string Language { get; set; }

        public string Settings { get; set; }
    }
}
