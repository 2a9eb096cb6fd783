/*
 * Holds logo content as a string together with its file extension.
 */
namespace Tallarel.Core.Domain.Model.Courier.Settings {
    public class LogoSettings  {
        public string Content { get; set; }
        public string FileExtension { get; set; }
    }
}
