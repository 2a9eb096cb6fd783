namespace Tallarel.BusinessView.Users
{
    /// <summary>
    /// A screenshot of the user's desktop (base64 JPEG), or the status that tells why there is none.
    /// </summary>
    public class UserScreenshotResult
    {
        public ScreenshotStatus Status { get; set; }

        public string Content { get; set; }
    }
}
