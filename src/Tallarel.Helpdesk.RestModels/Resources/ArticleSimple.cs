/*
 * Compact article reference holding both a string and an integer id, the title and a removed flag.
 */
namespace Tallarel.Helpdesk.RestModels.Resources
{
    public class ArticleSimple
    {
        public string Id { get; set; }
        public int DisplayId { get; set; }
        public string Title { get; set; }
        public bool Removed { get; set; }
    }
}
