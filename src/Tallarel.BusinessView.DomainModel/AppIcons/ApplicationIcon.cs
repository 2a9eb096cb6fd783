/*
 * Stores an icon's binary content and content type under an integer id and an icon hash string.
 */
namespace Tallarel.BusinessView.DomainModel.AppIcons
{
    public class ApplicationIcon
    {
        public int Id { get; set; }
        public string IconHash { get; set; }
        public string ContentType { get; set; }
        public byte[] Content { get; set; }
    }
}
